/*
 * Static entry point that forwards zip and unzip requests to the two controller singletons; Init
 * must run before Zip or UnZip, and Release empties both controllers' queues and pools.
 */
namespace Zip
{
    public class ZipManager
    {
        public static void Init()
        {
            ZipItemController.GetInstance().Init();
            UnZipItemController.GetInstance().Init();
        }

        public static void Zip(string fileRoot, string outPutPath, OnZipComplete onZipComplete = null)
        {
            // Empty paths are ignored silently, and the callback is never invoked.
            if (string.IsNullOrEmpty(fileRoot) || string.IsNullOrEmpty(outPutPath)) return;
            ZipItemController.GetInstance().AddZipTask(fileRoot, outPutPath, onZipComplete);
        }

        public static void UnZip(string fileRoot, string outPutPath, OnUnZipComplete onUnZipComplete = null)
        {
            if (string.IsNullOrEmpty(fileRoot) || string.IsNullOrEmpty(outPutPath)) return;
            UnZipItemController.GetInstance().AddUnZipTask(fileRoot, outPutPath, onUnZipComplete);
        }

        public static void Release()
        {
            ZipItemController.GetInstance().Release();
            UnZipItemController.GetInstance().Release();
        }
    }
}
