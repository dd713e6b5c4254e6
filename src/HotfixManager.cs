/*
 * Loads Lua hotfix scripts through XLua from a fixed folder under Application.persistentDataPath.
 * GetInstance lazily builds one shared instance whose LuaEnv has a loader that maps module names
 * to files in that folder. CheckHotfix then requires each .lua file found there.
 */
using System;
using UnityEngine;
using XLua;


public class HotfixManager
{
    /// <summary>
    /// lua解析器
    /// </summary>
    public LuaEnv luaEnv;

    private static HotfixManager m_instance = null;
    private string path = $"{Application.persistentDataPath}/AssetBundles/Assets/ResNew/Maps/Tropic01/Res/Copy/Hotfix";

    public HotfixManager()
    {
        // A new instance always has a null luaEnv here, so each construction creates and registers
        // a fresh environment.
        if (luaEnv == null)
        {
            luaEnv = new LuaEnv();
            luaEnv.AddLoader(CustomLoaderMethod);
        }
    }

    public static HotfixManager GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new HotfixManager();
        }
        return m_instance;
    } 

    void OnDestroy()
    {
        if (luaEnv != null)
        {
            luaEnv.Dispose();
        }
    }

    /// <summary>
    /// The callback gets true whether or not the folder or any scripts exist. An exception from
    /// DoString skips the remaining files and the callback.
    /// </summary>
    public void CheckHotfix(Action<bool> callback)
    {
        string[] tempFiles = null;

        //遍历文件夹
        if (System.IO.Directory.Exists(path))
        {
            tempFiles = System.IO.Directory.GetFiles(path, "*.lua");
            if (tempFiles.Length > 0)
            {
                for (int i = 0; i < tempFiles.Length; i++)
                {
                    //获取lua名称
                    string fileName = System.IO.Path.GetFileNameWithoutExtension(tempFiles[i]);

                    //加载lua程序
                    luaEnv.DoString($"require('{fileName}')");
                }
                Debug.Log("加载文件成功:" + tempFiles.Length);
                callback(true);
            }
            else
            {
                Debug.LogError("目录没有文件：" + path);
                callback(true);
            } 
        }
        else
        {
            callback(true);
        }
    }
    
    private byte[] CustomLoaderMethod(ref string fileName)
    {
        Debug.Log("lua文件名：" + fileName);
        if (fileName != string.Empty)
        {
            string filePath = string.Empty;
            // The module name maps directly to a file, so require('a.b') looks for a.b.lua in this
            // same folder, not in a subfolder.
            filePath = path + "/" + fileName + ".lua";
            
            if (System.IO.File.Exists(filePath))
            {
                return System.IO.File.ReadAllBytes(filePath);
            }
        }
        // Returning null lets LuaEnv try its other loaders for the module.
        return null;
    }
}
