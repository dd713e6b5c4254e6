/*
 * Holds the path, MD5 text and total size of one file listed in a version document.
 */
namespace Core
{
	public class VersionFileInfo
	{
		public string m_fileName = string.Empty;

		public string m_md5 = string.Empty;

		public int m_totalSize;

		public VersionFileInfo()
		{
		}
	}
}
