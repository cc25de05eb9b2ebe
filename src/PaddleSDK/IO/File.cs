using Newtonsoft.Json;

namespace PaddleSDK.IO
{
    /// <summary>
    /// A file at the path as given, so a relative path is relative to the working directory.
    /// </summary>
    internal class File : IFile
    {
        public string FilePath { get; private set; }

        public bool Exists
        {
            get { return System.IO.File.Exists(this.FilePath); }
        }

        public File(string path)
        {
            this.FilePath = path;
        }

        public void Write(string data)
        {
            System.IO.File.WriteAllText(this.FilePath, data);
        }

        public string Load()
        {
            return System.IO.File.ReadAllText(this.FilePath);
        }

        public void Write<T>(T data)
        {
            this.Write(JsonConvert.SerializeObject(data));
        }

        public T Load<T>()
        {
            return JsonConvert.DeserializeObject<T>(this.Load());
        }

        public void DeleteFile()
        {
            System.IO.File.Delete(this.FilePath);
        }
    }
}
