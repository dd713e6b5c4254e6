/*
 * Builds a version and a file table from an XML byte array. Init decodes and parses the bytes.
 * __ParseXml then reads the Version element into a VersionCode and each File under Files into a
 * VersionFileInfo keyed by its path. The lookups return null or 0 for unknown paths, and
 * GetVersionCode needs a Version element to have been parsed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using System.Text;
using UnityEngine;
namespace Core
{
	public class VersionInfo
	{
		private const string Element_Version = "Version";

		private const string Element_FileList = "Files";

		private const string Element_FileRoot = "File";

		private const string Element_FilePath = "filePath";

		private const string Element_FileMd5 = "md5";

		private const string Element_TotalSize = "totalSize";

		public VersionCode m_version;

		public Dictionary<string, VersionFileInfo> m_fileList = new Dictionary<string, VersionFileInfo>();

		/// <summary>
		/// The raw bytes last passed to Init, kept as given.
		/// </summary>
		public byte[] m_value;

		public VersionInfo()
		{
		}

		public void Init(byte[] byteArray)
		{
			if (byteArray == null)
			{
				// Null input leaves all state unchanged.
				return;
			}
			this.m_value = byteArray;
			// Decodes with the platform default encoding, so non-ASCII paths read as intended only
			// when the bytes use that encoding.
			string @string = Encoding.Default.GetString(byteArray);
			Mono.Xml.SecurityParser securityParser = new Mono.Xml.SecurityParser();
			securityParser.LoadXml(@string);
			SecurityElement xml = securityParser.ToXml();
			this.__ParseXml(xml);
		}

		public string GetFileMD5(string name)
		{
			VersionFileInfo versionFileInfo = null;
			string result;
			if (this.m_fileList.TryGetValue(name, out versionFileInfo))
			{
				result = versionFileInfo.m_md5;
			}
			else
			{
				result = null;
			}
			return result;
		}

		public int GetFileSize(string name)
		{
			VersionFileInfo versionFileInfo = null;
			int result;
			if (this.m_fileList.TryGetValue(name, out versionFileInfo))
			{
				result = versionFileInfo.m_totalSize;
			}
			else
			{
				result = 0;
			}
			return result;
		}

		public string GetVersionCode()
		{
			return this.m_version.GetCurVersion();
		}

		/// <summary>
		/// Reads only the direct children of the root and of Files. A File without filePath is
		/// keyed by the empty string.
		/// </summary>
		private void __ParseXml(SecurityElement xml)
		{
			ArrayList children = xml.Children;
			if (children != null && children.Count > 0)
			{
				foreach (SecurityElement securityElement in children)
				{
					if (securityElement.Tag == "Version")
					{
						this.m_version = new VersionCode(securityElement.Text.Trim());
					}
					else
					{
						if (securityElement.Tag == "Files")
						{
							ArrayList children2 = securityElement.Children;
							if (children2 != null && children2.Count > 0)
							{
								foreach (SecurityElement securityElement2 in children2)
								{
									if (securityElement2.Tag == "File")
									{
										VersionFileInfo versionFileInfo = new VersionFileInfo();
										foreach (object obj in securityElement2.Children)
										{
											SecurityElement securityElement3 = (SecurityElement)obj;
											if (securityElement3.Tag == "filePath")
											{
												versionFileInfo.m_fileName = securityElement3.Text.Trim();
											}
											else
											{
												if (securityElement3.Tag == "md5")
												{
													versionFileInfo.m_md5 = securityElement3.Text.Trim();
												}
												else
												{
													if (securityElement3.Tag == "totalSize")
													{
														// A non-numeric size makes int.Parse throw, which
														// ends the parse with the earlier files already
														// added.
														versionFileInfo.m_totalSize = int.Parse(securityElement3.Text.Trim());
													}
												}
											}
										}
										// On a duplicate path the first entry is kept, and the
										// later one is only logged.
										if (this.m_fileList.ContainsKey(versionFileInfo.m_fileName))
										{
											Debug.LogError("重复key:" + versionFileInfo.m_fileName);
										}
										else
										{
											this.m_fileList.Add(versionFileInfo.m_fileName, versionFileInfo);
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
}
