using System.Collections.Generic;
using System;

/// <summary>
/// 资源信息列表,用于记录所有资源信息的文件，更正2019-08-30：本文件会在服务器持续存在
/// </summary>
[Serializable]
public class ResourceInfo
{
	public string path;
	public string md5;
	public long size;
	public string alias;
	/// <summary>
	/// Keeps the directory and replaces the last path segment with md5 followed by alias. For
	/// example, "a/b.png" with md5 "m" and alias ".x" becomes "a/m.x".
	/// </summary>
	public string GetAlias()
	{
		if (string.IsNullOrEmpty(alias))
			return path;
		// Replace swaps every copy of the trailing "/name" segment, and a path without "/" is a
		// top-level file whose whole name is replaced.
		int slash = path.LastIndexOf("/");
		if (slash < 0)
			return md5 + alias;
		return path.Replace(path.Substring(slash), "/" + md5 + alias);
	}
}

/// <summary>
/// 此ResourceConfig类和服务器资源AssetVersion配置匹配，不是AssetBundles资源的配置.
/// 包括版本、支持的资源语言，支持的资源字符，支持的安装包等配置之外的差分资源列表文件.
/// </summary>
public class ResourceConfig
{
	public string version;
	public List<ResourceInfo> resourceInfoList = new List<ResourceInfo>();

	~ResourceConfig()
	{
		if (resourceInfoList != null)
		{
			resourceInfoList = null;
		}
	}

	/// <summary>
	/// Entries are keyed by the local path, so with duplicates the later entry wins and null paths
	/// are skipped.
	/// </summary>
	public Dictionary<string, ResourceInfo> GetDictionary()
	{
		Dictionary<string, ResourceInfo> infoByPath = new Dictionary<string, ResourceInfo>();
		for (int i = 0; i < resourceInfoList.Count; i++)
		{
			string newFiltersErrorPath = VersionTool.GetLocaResourcePath(resourceInfoList[i].path);
			
			if (newFiltersErrorPath != null)
			{
				if (infoByPath.ContainsKey(newFiltersErrorPath))
				{
					infoByPath[newFiltersErrorPath] = resourceInfoList[i];
				}else{
					infoByPath.Add(newFiltersErrorPath, resourceInfoList[i]);
				}
			}
		}

		return infoByPath;
	}
}
