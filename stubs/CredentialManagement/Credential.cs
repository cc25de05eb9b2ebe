// Stand-in for CredentialManagement.Credential, which keeps credentials in the Windows credential
// vault, not on this machine: it keeps each target in a file under the user's local application
// data, and a Session credential in memory only.
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace CredentialManagement
{
    public class Credential
    {
        /// <summary>
        /// Session credentials live only in this static dictionary and end with the process,
        /// whereas the Windows vault keeps a Session credential for the rest of the logon session.
        /// </summary>
        private static readonly Dictionary<string, string[]> session = new Dictionary<string, string[]>();

        public string Target { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public PersistanceType PersistanceType { get; set; }

        private string FilePath
        {
            get
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Credentials");
                return Path.Combine(folder, Uri.EscapeDataString(this.Target));
            }
        }

        public bool Save()
        {
            string[] stored = { this.Username, this.Password };
            if (this.PersistanceType == PersistanceType.Session)
            {
                lock (session)
                {
                    session[this.Target] = stored;
                }
                return true;
            }

            Directory.CreateDirectory(Path.GetDirectoryName(this.FilePath));
            File.WriteAllText(this.FilePath, JsonConvert.SerializeObject(stored));
            return true;
        }

        public bool Load()
        {
            string[] stored;
            lock (session)
            {
                session.TryGetValue(this.Target, out stored);
            }
            if (stored == null && File.Exists(this.FilePath))
            {
                stored = JsonConvert.DeserializeObject<string[]>(File.ReadAllText(this.FilePath));
            }
            if (stored == null)
            {
                return false;
            }

            this.Username = stored[0];
            this.Password = stored[1];
            return true;
        }

        public bool Delete()
        {
            bool found;
            lock (session)
            {
                found = session.Remove(this.Target);
            }
            if (File.Exists(this.FilePath))
            {
                File.Delete(this.FilePath);
                found = true;
            }
            return found;
        }
    }
}
