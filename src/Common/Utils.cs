/*
 * Static helpers used across the game: they build asset file names and layer numbers from enum
 * names, reset material shaders, read device and clock facts, hash, compress and copy files,
 * shuffle lists, turn scene ids into module names, hand out running ids and query Android
 * packages. The methods do not call each other, except that CopyDirectory recurses into itself.
 * The only shared state is three counters, each advanced by its own getter. The Android helpers go
 * through UnityPlayer's current activity and return empty or do nothing on other platforms.
 * ShaderRecover is an iterator, so it does its work only when iterated, e.g. by StartCoroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using ResourceLoader;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// Helpers shared by the whole game: asset names, layers, device facts, time, files, ids.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Running counters for fish, static plants and vehicles; they start at 0, so the first id
        /// handed out is 1, and in the default unchecked context they wrap to 0 after
        /// uint.MaxValue.
        /// </summary>
        private static uint m_fishUUID;
        private static uint m_staticPlantUUID;
        private static uint m_vehicleUUID;

        /// <summary>
        /// Asset name with its file extension, e.g. ("bianshen", prefab) gives "bianshen.prefab";
        /// without a suffix the name is a sound.
        /// </summary>
        public static string GetAssetName(this string name, AssetSuffixEnum suffix = AssetSuffixEnum.ogg)
        {
            // The enum member name is the extension text, so with the default suffix ("bgm") gives
            // "bgm.ogg".
            return name + "." + suffix.ToString();
        }

        public static int GetLayerByName(LayerEnum layer)
        {
            // NameToLayer returns -1 when no layer in the project has that name.
            return LayerMask.NameToLayer(layer.ToString());
        }

        /// <summary>
        /// Puts every object under root that carries a T on the given layer.
        /// </summary>
        public static void SetLayer<T>(Transform root, int layer) where T : Component
        {
            // Passing true also reaches inactive objects, and root itself counts when it carries a
            // T.
            foreach (var comp in root.GetComponentsInChildren<T>(true))
            {
                comp.gameObject.layer = layer;
            }
        }

        /// <summary>
        /// Reassigns each material's shader by name, so bundles built elsewhere draw with the
        /// shaders of this player.
        /// </summary>
        public static IEnumerator ShaderRecover(Transform root)
        {
            foreach (var render in root.GetComponentsInChildren<Renderer>(true))
            {
                foreach (var mat in render.sharedMaterials)
                {
                    // Empty material slots and materials without a shader are left untouched.
                    if (mat != null && mat.shader != null)
                    {
                        mat.shader = Shader.Find(mat.shader.name);
                    }
                }
                // Yields once per renderer, so a large hierarchy is spread over one frame per
                // renderer.
                yield return null;
            }
        }

        /// <summary>
        /// Screens squarer than 3:2 are tablets.
        /// </summary>
        public static bool IsPadPlatform()
        {
            // Max over Min makes the ratio the same in either orientation: 1920x1080 gives 1.78,
            // not a tablet; 2048x1536 gives 1.33, a tablet.
            return (float)Mathf.Max(Screen.width, Screen.height) / Mathf.Min(Screen.width, Screen.height) < 1.5f;
        }

        public static string GetDeviceUniqueIdentifier()
        {
            return SystemInfo.deviceUniqueIdentifier;
        }

        public static string GetDeviceMode()
        {
            return SystemInfo.deviceModel;
        }

        public static string GetOS()
        {
            return SystemInfo.operatingSystem;
        }

        /// <summary>
        /// Seconds since 1970-01-01 UTC.
        /// </summary>
        public static long GetCurrentUnixTime()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        public static int GetTodayOfYear()
        {
            // Local date, 1 to 366.
            return DateTime.Now.DayOfYear;
        }

        /// <summary>
        /// Lower-case hex SHA1 of a file's content.
        /// </summary>
        public static string GetSHA1(string filePath)
        {
            using (var sha1 = SHA1.Create())
            using (var fs = File.OpenRead(filePath))
            {
                // BitConverter gives "AB-CD-..."; removing dashes and lowering yields 40 hex
                // characters.
                return BitConverter.ToString(sha1.ComputeHash(fs)).Replace("-", string.Empty).ToLower();
            }
        }

        public static byte[] GZip(string text)
        {
            using (var ms = new MemoryStream())
            {
                using (var gz = new GZipStream(ms, CompressionMode.Compress))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(text);
                    gz.Write(bytes, 0, bytes.Length);
                }
                // ToArray runs after the GZipStream is disposed, because the last block and the
                // gzip trailer are written only on close; MemoryStream.ToArray still works after
                // the stream is closed.
                return ms.ToArray();
            }
        }

        public static List<T> RandomSortList<T>(List<T> list)
        {
            // Fisher–Yates shuffle on a copy, so the caller's list keeps its order.
            var result = new List<T>(list);
            for (int i = result.Count - 1; i > 0; i--)
            {
                // Range with ints excludes the maximum, so i + 1 lets an element stay where it is.
                int j = UnityEngine.Random.Range(0, i + 1);
                T tmp = result[i];
                result[i] = result[j];
                result[j] = tmp;
            }
            return result;
        }

        public static void DeleteDirectory(string path)
        {
            if (Directory.Exists(path))
            {
                // Recursive delete removes all contents; a missing path is a no-op.
                Directory.Delete(path, true);
            }
        }

        public static void CopyDirectory(string sourcePath, string dstPath)
        {
            // Works when dstPath already exists; same-named files are overwritten and files
            // present only in the destination are kept.
            Directory.CreateDirectory(dstPath);
            foreach (var file in Directory.GetFiles(sourcePath))
            {
                File.Copy(file, Path.Combine(dstPath, Path.GetFileName(file)), true);
            }
            foreach (var dir in Directory.GetDirectories(sourcePath))
            {
                CopyDirectory(dir, Path.Combine(dstPath, Path.GetFileName(dir)));
            }
        }

        /// <summary>
        /// Module name of an ocean map: scenes 10001..10005 are the maps 1..5.
        /// </summary>
        public static string GetMapModuleNameById(int mapId)
        {
            MapType mapType;
            // Only the remainder counts: 10003 gives 3, DeepOcean01, "deepocean01", and 20001 also
            // gives "tropic01"; any other remainder gives "unknown".
            switch (mapId % 10000)
            {
                case 1: mapType = MapType.Tropic01; break;
                case 2: mapType = MapType.Tropic02; break;
                case 3: mapType = MapType.DeepOcean01; break;
                case 4: mapType = MapType.Island01; break;
                case 5: mapType = MapType.FrigidZone01; break;
                default: mapType = MapType.Unknown; break;
            }
            return mapType.ToString().ToLower();
        }

        /// <summary>
        /// Games module of the race entered from a map: the second tropic map has the second race.
        /// </summary>
        public static string GetRaceModuleNameById(int mapId)
        {
            // Every id other than Ocean002 gives "racing01".
            GameType gameType = mapId == (int)GameSceneType.Ocean002 ? GameType.Racing02 : GameType.Racing01;
            return gameType.ToString().ToLower();
        }

        public static uint GetFishUUID()
        {
            // Pre-increment returns the new value, so ids begin at 1.
            return ++m_fishUUID;
        }

        public static uint GetStaticPlantUUID()
        {
            return ++m_staticPlantUUID;
        }

        public static uint GetVehicleUUID()
        {
            return ++m_vehicleUUID;
        }

        /// <summary>
        /// Version name of an installed Android package, empty when it is not installed.
        /// </summary>
        public static string IsInstallApp(string packageName)
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                return string.Empty;
            }
            try
            {
                // getPackageInfo throws for a package that is not installed; the catch turns that
                // into an empty string.
                var activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
                var info = activity.Call<AndroidJavaObject>("getPackageManager").Call<AndroidJavaObject>("getPackageInfo", packageName, 0);
                return info.Get<string>("versionName");
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public static void OpenPackage(string packageName)
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                return;
            }
            var activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
            // getLaunchIntentForPackage returns null for a package that is missing or has no
            // launcher activity, and then nothing is started.
            var intent = activity.Call<AndroidJavaObject>("getPackageManager").Call<AndroidJavaObject>("getLaunchIntentForPackage", packageName);
            if (intent != null)
            {
                activity.Call("startActivity", intent);
            }
        }
    }
}
