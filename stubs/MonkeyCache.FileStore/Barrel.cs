// Stand-in for MonkeyCache.FileStore (package not served here): a key/value cache kept as JSON
// files, one per key, in Path.Combine(<base>, Barrel.ApplicationId), where <base> is the
// environment variable ELROVO_DATA when set, else <temp>/elrovo-data. Each file holds the key,
// its expiry (UTC) and the data. Get returns the data even when expired; IsExpired tells.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace MonkeyCache
{
    [Flags]
    public enum CacheState
    {
        None = 0,
        Expired = 1,
        Active = 2
    }

    public interface IBarrel
    {
        void Add<T>(string key, T data, TimeSpan expireIn);
        T Get<T>(string key);
        bool Exists(string key);
        bool IsExpired(string key);
        void Empty(params string[] key);
        void EmptyAll();
        IEnumerable<string> GetKeys(CacheState state = CacheState.Active);
    }
}

namespace MonkeyCache.FileStore
{
    public class Barrel : IBarrel
    {
        static readonly object Sync = new object();
        static Barrel _current;

        public static string ApplicationId { get; set; } = string.Empty;

        public static IBarrel Current
        {
            get { lock (Sync) return _current ?? (_current = new Barrel()); }
        }

        class Entry
        {
            public string Key { get; set; }
            public DateTime ExpiresUtc { get; set; }
            public string Data { get; set; }
        }

        static string Folder
        {
            get
            {
                var root = Environment.GetEnvironmentVariable("ELROVO_DATA");
                if (string.IsNullOrEmpty(root))
                    root = Path.Combine(Path.GetTempPath(), "elrovo-data");
                // If ApplicationId is never set, the stub still runs and keeps its files under the
                // base folder's barrel subfolder, unlike MonkeyCache, which throws when no
                // ApplicationId has been set.
                var folder = Path.Combine(root, ApplicationId ?? string.Empty, "barrel");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        static string FileFor(string key)
        {
            using (var sha = SHA256.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
                return Path.Combine(Folder, string.Concat(hash.Select(b => b.ToString("x2"))) + ".json");
            }
        }

        static Entry Read(string file)
            => File.Exists(file) ? JsonConvert.DeserializeObject<Entry>(File.ReadAllText(file)) : null;

        public void Add<T>(string key, T data, TimeSpan expireIn)
        {
            if (string.IsNullOrWhiteSpace(key))
                throw new ArgumentException("Key can not be null or empty.", nameof(key));
            var entry = new Entry
            {
                Key = key,
                ExpiresUtc = expireIn >= DateTime.MaxValue - DateTime.UtcNow ? DateTime.MaxValue : DateTime.UtcNow.Add(expireIn),
                Data = JsonConvert.SerializeObject(data)
            };
            lock (Sync)
                File.WriteAllText(FileFor(key), JsonConvert.SerializeObject(entry));
        }

        public T Get<T>(string key)
        {
            Entry entry;
            lock (Sync)
                entry = Read(FileFor(key));
            return entry?.Data == null ? default(T) : JsonConvert.DeserializeObject<T>(entry.Data);
        }

        public bool Exists(string key)
        {
            lock (Sync)
                return File.Exists(FileFor(key));
        }

        public bool IsExpired(string key)
        {
            lock (Sync)
            {
                var entry = Read(FileFor(key));
                return entry == null || entry.ExpiresUtc < DateTime.UtcNow;
            }
        }

        public void Empty(params string[] key)
        {
            lock (Sync)
                foreach (var k in key)
                    File.Delete(FileFor(k));
        }

        public void EmptyAll()
        {
            lock (Sync)
                foreach (var file in Directory.GetFiles(Folder, "*.json"))
                    File.Delete(file);
        }

        public IEnumerable<string> GetKeys(CacheState state = CacheState.Active)
        {
            lock (Sync)
            {
                var now = DateTime.UtcNow;
                return Directory.GetFiles(Folder, "*.json")
                    .Select(Read)
                    .Where(e => e != null
                        && ((state.HasFlag(CacheState.Active) && e.ExpiresUtc >= now)
                            || (state.HasFlag(CacheState.Expired) && e.ExpiresUtc < now)))
                    .Select(e => e.Key)
                    .ToList();
            }
        }
    }
}
