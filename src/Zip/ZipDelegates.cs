/*
 * Callback shapes for zip and unzip work: one completion callback with a success flag and both
 * paths, plus success and failure callbacks for each item.
 */
namespace Zip
{
    public delegate void OnZipComplete(bool isSuccess, string filePath, string outPutPath);
    public delegate void OnZipSuccess(ZipItem zipItem);
    public delegate void OnZipFail(ZipItem zipItem);

    public delegate void OnUnZipComplete(bool isSuccess, string filePath, string outPutPath);
    public delegate void OnUnZipSuccess(UnZipItem unZipItem);
    public delegate void OnUnZipFail(UnZipItem unZipItem);
}
