/*
 * Pooled request records that the controllers keep in their waiting lists until the paths and
 * callback are copied into a worker item.
 */
namespace Zip
{
    public class ZipTaskData
    {
        public string           filePath = string.Empty;
        public string           outPutPath = string.Empty;
        public OnZipComplete    onZipComplete;
    }

    public class UnZipTaskData
    {
        public string           filePath = string.Empty;
        public string           outPutPath = string.Empty;
        public OnUnZipComplete  onUnZipComplete;
    }
}
