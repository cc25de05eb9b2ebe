namespace Newtonsoft.Json
{
    /// <summary>
    /// Specifies float format handling options when writing special floating point numbers, e.g. <see cref="float.NaN"/>, 
    /// <see cref="float.PositiveInfinity"/> and <see cref="float.NegativeInfinity"/> with <see cref="JsonWriter"/>.
    /// </summary>
    public enum FloatFormatHandling
    {
        /// <summary>
        /// Write special floating point numbers as strings.
        /// If <see cref="JsonTextWriter.QuoteChar"/> is <c>"</c>, <see cref="float.NaN"/> is written as <c>"NaN"</c>, <see cref="float.PositiveInfinity"/> is written as <c>"Infinity"</c>, 
        /// and <see cref="float.NegativeInfinity"/> is written as <c>"-Infinity"</c>.
        /// </summary>
        String = 0,
        /// <summary>
        /// Write special floating point numbers as symbols.
        /// <see cref="float.NaN"/> is written as <c>NaN</c>, <see cref="float.PositiveInfinity"/> is written as <c>Infinity</c>, and <see cref="float.NegativeInfinity"/> is written as <c>-Infinity</c>.
        /// </summary>
        Symbol = 1,
        /// <summary>
        /// Write special floating point numbers as the property's default value in JSON. This is either <c>null</c> or <c>0</c>.
        /// <see cref="float.NaN"/> is written as <c>null</c>, <see cref="float.PositiveInfinity"/> is written as its max value, and <see cref="float.NegativeInfinity"/> is written as its min value.
        /// </summary>
        DefaultValue = 2
    }
}
