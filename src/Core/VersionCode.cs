/*
 * Parses a dotted version string into integer parts, then compares those parts or steps the last
 * one. Every method after the constructor reads the parsed list, and each one needs at least one
 * part in it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
namespace Core
{
	public class VersionCode
	{
		private string m_CurVersion = "1.0.0";

		/// <summary>
		/// Holds only the parts that parse as integers, in order. For "1.a.3" the list is [1, 3],
		/// while the stored string stays "1.a.3".
		/// </summary>
		private List<int> m_tags = new List<int>();

		public VersionCode(string version)
		{
			bool isNullOrEmpty = string.IsNullOrEmpty(version);
			if (isNullOrEmpty)
			{
				Debug.LogError("版本号不能为空");
			}
			else
			{
				string[] array = version.Split(new char[]
				{
					'.'
				});
				this.m_CurVersion = version;
				for (int i = 0; i < array.Length; i++)
				{
					int item;
					if (int.TryParse(array[i], out item))
					{
						this.m_tags.Add(item);
					}
					else
					{
						Debug.LogError("版本号转换失败：" + array[i]);
					}
				}
			}
		}

		/// <summary>
		/// Returns 2 when this first part is larger. Otherwise it returns 1 or -1 at the first
		/// differing part, or 0 if none differ up to the shorter length. "1.2" against "1.2.5"
		/// gives 0, and "2.0" against "1.9" gives 2.
		/// </summary>
		public int Compare(VersionCode code)
		{
			int result;
			if (this.m_tags[0] > code.m_tags[0])
			{
				result = 2;
			}
			else
			{
				int num = (this.m_tags.Count <= code.m_tags.Count) ? this.m_tags.Count : code.m_tags.Count;
				for (int i = 0; i < num; i++)
				{
					if (this.m_tags[i] != code.m_tags[i])
					{
						if (this.m_tags[i] > code.m_tags[i])
						{
							result = 1;
						}
						else
						{
							result = -1;
						}
						return result;
					}
				}
				result = 0;
			}
			return result;
		}

		public string GetCurVersion()
		{
			return this.m_CurVersion;
		}

		public string GetNextVersion()
		{
			// Only the last part changes, so "1.2.9" becomes "1.2.10".
			int num = this.m_tags[this.m_tags.Count - 1] + 1;
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < this.m_tags.Count - 1; i++)
			{
				stringBuilder.AppendFormat("{0}.", this.m_tags[i]);
			}
			stringBuilder.Append(num);
			return stringBuilder.ToString();
		}

		public string GetPreviousVersion()
		{
			// Decrements the last part the same way: "1.2.5" becomes "1.2.4".
			int num = this.m_tags[this.m_tags.Count - 1] - 1;
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < this.m_tags.Count - 1; i++)
			{
				stringBuilder.AppendFormat("{0}.", this.m_tags[i]);
			}
			stringBuilder.Append(num);
			return stringBuilder.ToString();
		}
	}
}
