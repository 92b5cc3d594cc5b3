// Replacement of Akavache (not served by any registry here): a key-value cache kept on disk,
// one JSON file per key, in a folder per application name under the device's data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using Newtonsoft.Json;

namespace Akavache
{
    public interface IBlobCache
    {
        IObservable<IEnumerable<string>> GetAllKeys();
        IObservable<T> GetObject<T>(string key);
        IObservable<Unit> InsertObject<T>(string key, T value);
    }

    public static class BlobCache
    {
        private static IBlobCache _userAccount;

        public static string ApplicationName { get; set; }

        public static IBlobCache UserAccount
        {
            get
            {
                EnsureInitialized();
                return _userAccount;
            }
        }

        public static void EnsureInitialized()
        {
            if (_userAccount != null) return;
            var dataFolder = Environment.GetEnvironmentVariable("BELVOVIA_DEVICE_DATA")
                ?? Path.Combine(Path.GetTempPath(), "belvovia-device");
            // In this stub a missing ApplicationName falls back to a folder named default, whereas
            // Akavache's own ApplicationName getter throws until a name is set.
            _userAccount = new DiskBlobCache(Path.Combine(dataFolder, "akavache", ApplicationName ?? "default"));
        }

        private class DiskBlobCache : IBlobCache
        {
            private readonly string _folder;
            private readonly object _lock = new object();

            public DiskBlobCache(string folder)
            {
                _folder = folder;
                Directory.CreateDirectory(folder);
            }

            private string PathOf(string key) => Path.Combine(_folder, Uri.EscapeDataString(key) + ".json");

            public IObservable<IEnumerable<string>> GetAllKeys()
            {
                return Observable.Start(() =>
                {
                    lock (_lock)
                    {
                        return (IEnumerable<string>)Directory.GetFiles(_folder, "*.json")
                            .Select(f => Uri.UnescapeDataString(Path.GetFileNameWithoutExtension(f))).ToList();
                    }
                });
            }

            public IObservable<T> GetObject<T>(string key)
            {
                return Observable.Start(() =>
                {
                    lock (_lock)
                    {
                        if (!File.Exists(PathOf(key)))
                            throw new KeyNotFoundException($"The given key '{key}' was not present in the cache.");
                        return JsonConvert.DeserializeObject<T>(File.ReadAllText(PathOf(key)));
                    }
                });
            }

            public IObservable<Unit> InsertObject<T>(string key, T value)
            {
                return Observable.Start(() =>
                {
                    lock (_lock)
                    {
                        File.WriteAllText(PathOf(key), JsonConvert.SerializeObject(value));
                    }
                });
            }
        }
    }
}
