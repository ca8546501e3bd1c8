/*
 * Keeps one persistent instance across scene loads and offers coroutine-based WWW requests plus
 * byte-file helpers under a "Data" folder in persistent storage. Callers go through Instance; each
 * request coroutine hands its finished WWW object to the caller's callback. The file helpers build
 * every path from dataPath, which Awake sets and creates.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.IO;
using System;


public class ConnectApi : MonoBehaviour
{
    public static ConnectApi Instance;
    public string dataPath ;

    void Awake()
    {
        CheckInit();
        DontDestroyOnLoad(gameObject);
        dataPath = Application.persistentDataPath + "/Data/";
        if (!Directory.Exists(dataPath)) Directory.CreateDirectory(dataPath);
    }

    void OnEnable()
    {
        CheckInit();
    }

    /// <summary>
    /// The first instance to run keeps the Instance slot, and any later copy destroys its own
    /// GameObject. The check also runs on each enable.
    /// </summary>
    private void CheckInit()
    {
        if (Instance && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            Instance = this;
        }
    }

    public delegate void CallbackText(WWW www);
    public void reqStartCoroutine(string strUrl, WWWForm form, CallbackText call)
    {
        StartCoroutine(Instance.req(strUrl, form, (WWW www) =>
        {
            call(www);
        }));
    }

    /// <summary>
    /// A null form sends a GET and a non-null form sends a POST. The callback runs only after the
    /// download completes, whether or not it ended in error.
    /// </summary>
    public IEnumerator req(string strUrl, WWWForm form, CallbackText call)
    {
        WWW www;
        if (form == null)
        {
            www = new WWW(strUrl);
        }
        else
        {
            www = new WWW(strUrl, form);
        }
        yield return www;

        call(www);
    }

    public void readFile(string fileName, CallbackText call)
    {
        StartCoroutine(Instance.req("file://" + Instance.dataPath + fileName+".png", null, (WWW www ) =>
        {
            if (www.error == null)
            {
                call(www);
            }
            else
            {
                call(null);
            }
        }));
    }

    public void writeFile(string fileName, byte[] data)
    {
        // Unlike the callback overload of readFile, this and the helpers below add no extension,
        // so the exact file name must be passed.
        File.WriteAllBytes(dataPath + fileName, data);
    }

    public byte[] readFile(string fileName)
    {
        return File.ReadAllBytes(dataPath + fileName);
    }

    public bool existsFile(string fileName)
    {
        return File.Exists(dataPath + fileName);
    }

    /// <summary>
    /// Only the first character is upper-cased and the rest is left as it is, so "hello world"
    /// becomes "Hello world". An empty string is returned unchanged, and a null string throws when
    /// Length is read.
    /// </summary>
    public string ToTitleCase(string stringToConvert)
    {
        String cap = 0 < stringToConvert.Length ? stringToConvert[0].ToString() : String.Empty;
        return stringToConvert.Length > 0 ? cap.ToUpper() + stringToConvert.Substring(1) : stringToConvert;
    }
}
