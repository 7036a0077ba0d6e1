/*
 * Loads localized UI texts and per-control style settings, and applies them to Unity Text
 * components. CheckLanguagePack asks the server whether language selection is skipped.
 * UpdateLanguagePack then asks for the current language's pack and downloads and unzips it into
 * the writable resource path, or falls back to English and the locally copied pack. Either way,
 * CheckLanguageComplete loads both tables and runs the stored callback. Init(AppLanguage,
 * callback) instead copies the built-in pack to a fixed writable place and loads it, and all
 * lookups read the two shared tables keyed by panel name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using WC.Compress;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using System;
using FenreLin;
using UnityEngine.UI;
using FenreLin.Event;

public class LanguageManager :MonoEventBase
{
	/// <summary>
	/// Text table: panel name, then key, then the localized string. Init(string) replaces it with a
	/// new object on each load.
	/// </summary>
	Dictionary<string, Dictionary<string, string>> languageDic = new Dictionary<string, Dictionary<string, string>> ();
	/// <summary>
	/// Style table: panel name, then control key, then a setting name (scale, color, dropshadow)
	/// and its string value. It is read from config.json in the same folder as the text file.
	/// </summary>
	Dictionary<string, Dictionary<string, Dictionary<string, string>>> languageConfig = new Dictionary<string, Dictionary<string, Dictionary<string, string>>> ();
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so the most recently awakened instance is the one
	/// returned.
	/// </summary>
	public static LanguageManager Instance;
	/// <summary>
	/// 是否选择语言过
	/// </summary>
	/// <value><c>true</c> if is select language; otherwise, <c>false</c>.</value>
	public bool isSelectLanguage   { get; private set; }
	/// <summary>
	/// Not stored here. It is read from VersionManager, which UpdateLanguagePack sets to en when it
	/// falls back.
	/// </summary>
	public	FenreLin.AppLanguage CurrentLanguage
	{
		get { return SingletonBehaviour<VersionManager>.Instance.appLanguage; }
	}
	
	void Awake()
	{
		Dispose ();
		Instance = this;
	}

   /// <summary>
   ///  清除语言包
   /// </summary>
	protected override void OnDestroy()
	{
		// With the callback gone, a server or download reply that arrives after destruction still
		// reloads the tables but calls no caller code.
		callback = null;
		Instance = null;
		ignoreSelConfig = null;
		if (languageDic != null)
			languageDic.Clear ();
		if (languageConfig != null)
			languageConfig.Clear ();
		base.OnDestroy ();
	}
 
   /// <summary>
   /// 是否存在
   /// </summary>
	public static bool hasInstance {
		get {
			return Instance != null;
		}
	}
	[Serializable]
    public class ServerLangConfig{
		/// <summary>
		/// Defaults to 200, so an empty reply counts as "selection not skipped".
		/// </summary>
		public int code = 200;
		/// <summary>
		/// Only code 404 returns true; any other value, including the default 200, returns false.
		/// </summary>
		public bool CheckIgnoreSelLang(){
			if( code == 404 ){
				return true;
			}
			return false;
		}
	}
	public ServerLangConfig ignoreSelConfig;
	public string langResPath;
	private System.Action callback;
	/// <summary>
	/// The callback is kept in a field and runs later from CheckLanguageComplete, after the pack
	/// reply and any download. A second call before then replaces the first callback.
	/// </summary>
	public void CheckLanguagePack( System.Action callback ){
		Debug.Log ("[LanguageManager.CheckLanguagePack]");
		this.callback = callback;
		isSelectLanguage = false;
		PhpManager.main.LanguageConfig (delegate(string txt) {
			if( !string.IsNullOrEmpty(txt) ){
				ignoreSelConfig = Json.DeserializeJson<ServerLangConfig>(txt);
			}
			// Covers both an empty reply, where nothing was parsed, and a null parse result, so
			// CheckIgnoreSelLang always has an object.
			if( ignoreSelConfig == null)
			{
				ignoreSelConfig = new ServerLangConfig();
			}

			// Ends true when the server sent 404 or VersionManager already holds a language other
			// than no. It stays false only when neither holds.
			isSelectLanguage = ignoreSelConfig.CheckIgnoreSelLang();
			if( SingletonBehaviour<VersionManager>.Instance.appLanguage != FenreLin.AppLanguage.no ){
				isSelectLanguage = true;
			}
			UpdateLanguagePack();
		});
	}
	void UpdateLanguagePack(){
		PhpManager.main.SelectLanguage (SingletonBehaviour<VersionManager>.Instance.languageToString, SingletonBehaviour<VersionManager>.Instance.languageVersion.ToString (), delegate (string txt) {
            // An empty reply means no pack. The app language becomes English, and the table is
            // read from the pack that Init copied, which holds the saved language's texts.
            if (string.IsNullOrEmpty(txt))
            {
                SingletonBehaviour<VersionManager>.Instance.appLanguage = FenreLin.AppLanguage.en;
                langResPath = Path.Combine(ResourceManager.GetResourceWritePath(), outTempLangRes);
                CheckLanguageComplete();
            }
            else
            {
                Debug.Log("[LanguageManager.UpdateLanguagePack] :" + txt);
                // Backslashes become slashes so the split on "lang/" also works for Windows-style
                // replies. For example, "res\lang\fr" becomes "res/lang/fr" and splits into "res/"
                // and "fr".
                txt = txt.Replace("\\", "/");
                string[] texts = txt.Split(new string[] { "lang/" }, StringSplitOptions.RemoveEmptyEntries);
                string _folderName = SingletonBehaviour<VersionManager>.Instance.appLanguage.ToString();
                // A reply that starts with "lang/" yields only one part, because the empty leading
                // part is removed. In that case the current app language name stays as the folder.
                if (texts != null && texts.Length > 1)
                {
                    // The part between the first and second "lang/" is used; for "a/lang/fr" that
                    // is "fr".
                    _folderName = texts[1];
                }
                // The reply is treated as a path relative to the resource server, with "/ui.zip"
                // appended.
                string url = SingletonBehaviour<ServerManager>.Instance.GetResUrl()  + txt + "/ui.zip";
                string folderPath =
                 Path.Combine(ResourceManager.GetResourceWritePath(), string.Format("lang/{0}/ui.zip", _folderName));
                Debug.Log("[LanguageManager.UpdateLanguagePack] request url:" + url);
                Debug.Log("[LanguageManager.UpdateLanguagePack] request localPath:" + folderPath);
                SingletonBehaviour<DownloadManager>.Instance.
                    DownloadFileByUnityWebRequest(url, folderPath, delegate (bool isOK, string error, long len) {
                        Debug.Log("[LanguageManager.UpdateLanguagePack] request complete isOK:" + isOK);
                        if (!isOK)
                        {
                            // A failed download falls back the same way as an empty reply, and any
                            // partly written zip is deleted. A failed delete is only logged.
                            SingletonBehaviour<VersionManager>.Instance.appLanguage = FenreLin.AppLanguage.en;
                            langResPath = Path.Combine(ResourceManager.GetResourceWritePath(), outTempLangRes);
                            Debug.LogError("[versionManager.CheckLanguagePack] " + error);
                            try
                            {
                                if (File.Exists(folderPath))
                                    File.Delete(folderPath);
                            }
                            catch (Exception e)
                            {
                                Debug.Log("[versionManager.CheckLanguagePack] " + e);
                            }
                        }
                        else
                        {    
                            // The archive is unpacked into its own folder, so its LocalConfig.json
                            // lands at the path that langRes builds for the same folder name.
                            DecompressionZipFlie(folderPath, Path.GetDirectoryName(folderPath));
                            langResPath = Path.Combine(ResourceManager.GetResourceWritePath(), string.Format(langRes, _folderName));
                        }
                        // Runs on both the success and failure branches, so the stored callback
                        // fires either way.
                        CheckLanguageComplete();
                    });
            }
        });
    }
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="lang"></param>
    public void Init( AppLanguage lang ,Action callback)
	{
		// Copies the built-in pack for the language (its texts and its style config.json) from the
		// app content into fixed writable files, overwriting any earlier copy.
		string langRes = LuaFramework.Util.AppContentPath()+string.Format(LanguageManager.langRes,lang.ToString ());
		string outPath = ResourceManager.GetResourceWritePath()+outTempLangRes;
		StartCoroutine(CopyFile(langRes, outPath, delegate
		{
			// config.json is copied second, with its path made by replacing the file name, because
			// Init(string) looks for it beside LocalConfig.json.
			StartCoroutine(CopyFile(langRes.Replace("LocalConfig.json", "config.json"), outPath.Replace("LocalConfig.json", "config.json"), delegate
			{
				// Runs only after both coroutines have finished, so both files are in place before
				// they are read.
				Init (outPath);
				callback();
			}));
		}));
	}
	/// <summary>
	/// Loads the text table, then the style table from the same folder. A null read leaves an empty
	/// table instead of null, so lookups keep working after a failed load.
	/// </summary>
	void Init( string path )
	{
		languageDic.Clear ();

		languageDic = Json.ReadJsonFile<Dictionary<string,Dictionary<string,string>>>(path);

		if (languageDic == null) {
			Debug.LogError ("Load language error:" + path);
			languageDic = new Dictionary<string, Dictionary<string, string>> ();
		} else {
			Debug.Log ("Load language complete:" + path);
		}

		// The folder is taken from the last '/', so the path needs forward slashes. For example,
		// "w/lang/LocalConfig.json" gives "w/lang/config.json". With no slash, or only one at the
		// start, languageConfig keeps its earlier contents.
		var index = path.LastIndexOf ('/');
		if (index > 0) {
			path = path.Substring (0, index + 1) + "config.json";
			languageConfig.Clear ();

			languageConfig = Json.ReadJsonFile<Dictionary<string,Dictionary<string,Dictionary<string,string>>>>(path);

			if (languageConfig == null) {
				Debug.Log ("Load languageConfig error:" + path);
				languageConfig = new Dictionary<string, Dictionary<string, Dictionary<string, string>>> ();
			} else {
				Debug.Log ("Load languageConfig complete:" + path);
			}
		}
	}

	/// <summary>
	/// 复制资源
	/// </summary>
	/// <param name="infile"></param>
	/// <param name="outfile"></param>
	/// <param name="callback"></param>
	/// <param name="IsDecompress"></param>
	/// <returns></returns>
	private IEnumerator CopyFile(string infile, string outfile, Action callback, bool IsDecompress = false)
	{
		// Makes the target folder first, because File.WriteAllBytes and File.Copy do not create
		// missing directories.
		string dir = Path.GetDirectoryName(outfile);
		if (!Directory.Exists(dir)) { Directory.CreateDirectory(dir); }
		// On Android the source is read through WWW and its bytes are written out. A failed read
		// writes nothing but still reaches the callback.
		if (Application.platform == RuntimePlatform.Android)
		{   //android unity内部读取路径是http://开头
			WWW www = new WWW(infile);
			yield return www;
			if (www.isDone && www.error == null)
			{
				if (IsDecompress)
				{
					ZlibCompress.DecompressFile(www.bytes, outfile);
				}
				else {
					File.WriteAllBytes(outfile, www.bytes);
				}
			}
			yield return null;

		}
		else
		{//ios直接读写本地磁盘路径
			// An empty target is created when none exists. If the source is missing, that empty
			// file is what Init(string) reads afterwards.
			if(!File.Exists(outfile)){
				File.Create (outfile).Dispose();
			}
			yield return null;

			if (File.Exists(infile))
			{
				if (IsDecompress)
				{
					ZlibCompress.DecompressFile(infile, outfile);
				}
				else {
					File.Copy(infile, outfile, true);
				}
			}
			yield return null;
		}

		// Reached on every path, at least one frame after the coroutine starts.
		callback();
	}


   /// <summary>
   /// 获取当前支持的语言
   /// </summary>
   /// <param name="key"></param>
   /// <returns></returns>
	public string GetLanguageValue( PanelEnum panel ,string key )
	{
		return GetLanguageValue (panel.ToString(),key);
	}
	public string GetLanguageValue( string panel ,string key )
	{
		// Returns the string for panel and key, or "" when the panel, its inner table or the key
		// is missing. Each kind of miss is logged with the names involved.
		string keyValue = "";
		if (languageDic == null) {
			Debug.Log ("LanguageManager.GetLanguageValue : please Init language!!!!!");
			return keyValue;
		}

		Dictionary<string,string> dic;
		if (languageDic.TryGetValue (panel, out dic)) {
			if (dic != null) {
				if (dic.TryGetValue (key, out keyValue)) {
					return keyValue;
				} else {
					Debug.Log ("LanguageManager.GetLanguageValue :please add panel:" + panel + "---key:" + key);
				}
			} else {
				Debug.Log ("LanguageManager.GetLanguageValue :please add panel:" + panel + " dic value!!!");
			}
		} else {
			Debug.Log ("LanguageManager.GetLanguageValue :please add panel:" + panel + " dic!!!");
		}

		return "";
	}

	/// <summary>
	/// 获取相关值
	/// </summary>
	/// <returns>The language values.</returns>
	/// <param name="_panel">Panel.</param>
	/// <param name="_key">Key.</param>
	public List<string> GetLanguageValues( string _panel ,string _key )
	{
		// Collects every value whose key contains _key as a substring, in dictionary order. For
		// example, "tip" matches "tip1" and "tip2". An empty _key matches every key, since
		// IndexOf("") is 0.
		List<string> _list = new List<string>();
		if (languageDic == null) {
			Debug.Log ("LanguageManager.GetLanguageValue : please Init language!!!!!");
			return _list;
		}

		Dictionary<string,string> dic;
		if (languageDic.TryGetValue (_panel, out dic)) {
			if (dic != null) {
				foreach (var item in dic) {
					if (item.Key.IndexOf(_key) > -1) {
						_list.Add (item.Value);
					}
				}
			} else {
				Debug.Log ("LanguageManager.GetLanguageValue :please add panel:" + _panel + " dic value!!!");
			}
		} else {
			Debug.Log ("LanguageManager.GetLanguageValue :please add panel:" + _panel + " dic!!!");
		}
		return _list;
	}

	/// <summary>
	/// 返回面板下的语言包
	/// </summary>
	/// <returns>The language data by panel.</returns>
	/// <param name="panel">Panel.</param>
	public Dictionary<string,string> GetLanguageDataByPanel( PanelEnum panel )
	{
		// Returns the stored inner dictionary itself, so changes a caller makes to it alter later
		// lookups.
		if (languageDic == null) {
			Debug.Log ("LanguageManager.GetLanguageValue : please Init language!!!!!");
			return null;
		}
		Dictionary<string,string> _dic;
		if (languageDic.TryGetValue (panel.ToString (), out _dic) && _dic != null) {
			return _dic;
		} 
		return null;
	}

	/// <summary>
	/// {0} is filled with the AppLanguage name by Init, and with the folder name from the server
	/// reply by UpdateLanguagePack.
	/// </summary>
	public const string langRes = "lang/{0}/LocalConfig.json";
	/// <summary>
	/// Fixed target for the copied built-in pack. It is also the fallback path when no pack is
	/// downloaded.
	/// </summary>
	private const string outTempLangRes = "lang/LocalConfig.json";

	public int resTimeout = 5;
	public int resWriteTimeout = 5;
	/// <summary>
	/// 解压指定zip
	/// </summary>
	/// <returns><c>true</c>, if decompression zip flie was gotten, <c>false</c> otherwise.</returns>
	/// <param name="_zipPath">Zip path.</param>
	/// <param name="_destinationZipFilePath">Destination zip file path.</param>
	/// <param name="_releaseName">Release name.</param>
	public static bool DecompressionZipFlie (string _zipPath, string _destinationZipFilePath ="", params string[] _releaseName)
	{
		// Writes the zip's file entries under the destination folder. It returns true only when
		// the whole archive is read without an exception; a missing zip or any exception returns
		// false. When _releaseName is given, only entries whose file name contains one of those
		// strings are written, so "ui" keeps "a/ui.json" and skips "b/font.png".
		if (ResourceManager.FindFile (_zipPath)) {
			try {
				ZipInputStream _zipInputStream = new ZipInputStream (File.OpenRead (_zipPath));
				ZipEntry _entity = null;
				String _fileName;
				// The trailing separator keeps a sibling folder such as "dest2" from passing the
				// prefix test for "dest".
				String _rootPath = Path.GetFullPath (_destinationZipFilePath + "/");
				while ((_entity = _zipInputStream.GetNextEntry ()) != null) {
					var _fileExpandName = _entity.Name;
					if (!string.IsNullOrEmpty (_fileExpandName) && _entity.IsFile) {
						if (_releaseName != null && _releaseName.Length > 0) {
							_fileName = Path.GetFileName (_fileExpandName);
							int index = 0;
							for (; index < _releaseName.Length; index++) {
								if (_fileName.IndexOf (_releaseName [index]) > -1) {
									break;
								}
							}
							if (index >= _releaseName.Length) 
								continue;
						}
						_fileName = _destinationZipFilePath + "/" + _fileExpandName;
						// An entry whose resolved path leaves the destination, such as
						// "../x.json", is skipped, so files are written only under
						// _destinationZipFilePath.
						if (!Path.GetFullPath (_fileName).StartsWith (_rootPath, StringComparison.Ordinal)) {
							UnityEngine.Debug.LogWarning ("Skip zip entry outside destination => " + _fileExpandName);
							continue;
						}
						_fileExpandName = Path.GetDirectoryName(_fileName);
						if (!Directory.Exists (_fileExpandName)) {
							Directory.CreateDirectory (_fileExpandName);
							UnityEngine.Debug.Log ("Create directory => " + _fileExpandName);
						}
						// File.Create overwrites an existing file. The loop then copies in
						// 2048-byte chunks until Read returns 0 at the end of the entry.
						FileStream _fileStream = File.Create (_fileName);
						Int32 _bufferBite = 2048;
						Byte[] _bufferData = new byte[_bufferBite];
						while (true) {
							_bufferBite = _zipInputStream.Read (_bufferData, 0, _bufferData.Length);
							if (_bufferBite <= 0)
								break;
							else
								_fileStream.Write (_bufferData, 0, _bufferBite);
						}
						_fileStream.Close ();
					}
				}
				_zipInputStream.Close ();
				return true;
			} catch (Exception e) {
				Debug.LogError ("[LanguageManager.DecompressionZipFlie]: " + e.Message + "," + _zipPath);
			}
		}
		return false;
	}

	/// <summary>
	/// 获取配置值
	/// </summary>
	/// <returns>The language config.</returns>
	/// <param name="_panelType">Panel type.</param>
	/// <param name="_key">Key.</param>
	public Dictionary<string, string> GetLanguageConfig (PanelEnum _panelType, string _key)
	{
		// Returns the style settings for one control, or null when the style table, the panel
		// entry or the control entry is missing or empty, so callers need only a null check.
		Dictionary<string,string> _dicFont = null;
		Dictionary<string,Dictionary<string,string>> _dicControls;
		if (languageConfig != null && languageConfig.Count > 0 && languageConfig.TryGetValue (_panelType.ToString (), out _dicControls) && _dicControls.Count > 0) {
			if (!_dicControls.TryGetValue(_key, out _dicFont) || _dicFont.Count <= 0)
				_dicFont = null;
		}
		return _dicFont;
	}

	/// <summary>
	/// 设置语言文本
	/// </summary>
	/// <param name="_txt">текст.</param>
	/// <param name="_panelType">Panel type.</param>
	/// <param name="_key">Key.</param>
	/// <param name="_textValue">Текст value.</param>
	public void SetTextConfig (Text _txt, PanelEnum _panelType, string _key, string _textValue)
	{
		// An empty _textValue keeps the current text but still applies style. Style is applied
		// only when the Text has a UICommonTool, whose defFontSize is the base for scaling.
		if (_txt != null && !string.IsNullOrEmpty (_key)) {
			if (_textValue.Length > 0)
				_txt.text = _textValue;
			UICommonTool _tool = _txt.GetComponent<UICommonTool> ();
			if (_tool != null) {
				SetLangConfig (_txt, _panelType, _key, _tool.defFontSize);
			}
		}
	}

	/// <summary>
	/// 设置文本
	/// </summary>
	/// <param name="_txt">текст.</param>
	/// <param name="autoSetText">If set to <c>true</c> auto set text.</param>
	/// <param name="_panelType">Panel type.</param>
	/// <param name="_key">Key.</param>
	/// <param name="_args">Arguments.</param>
	public void SetTextConfig (Text _txt, bool autoSetText, PanelEnum _panelType, string _key, params object[] _args)
	{
		if (_txt != null && !string.IsNullOrEmpty (_key)) {
			if (autoSetText) {
				if (_args != null && _args.Length > 0) {
					// A missing key gives "", and formatting "" gives "", so the text is cleared
					// rather than left unchanged.
					_txt.text = string.Format (GetLanguageValue (_panelType, _key), _args);
				} else {
					_txt.text = GetLanguageValue (_panelType, _key);
				}
			}
			UICommonTool _tool = _txt.GetComponent<UICommonTool> ();
			if (_tool != null) {
				SetLangConfig (_txt, _panelType, _key, _tool.defFontSize);
			}
		}
	}

	/// <summary>
	/// 设置语言配置表
	/// </summary>
	/// <param name="_txt">текст.</param>
	/// <param name="_panelType">Panel type.</param>
	/// <param name="_key">Key.</param>
	/// <param name="_defFontSize">Def font size.</param>
	public void SetLangConfig(Text _txt, PanelEnum _panelType, string _key,  int _defFontSize)
	{
		Dictionary<string, string> _dicFont = GetLanguageConfig (_panelType, _key);
		if (_dicFont != null) {
			// _key is reused to receive each setting's value. Invariant culture makes "1.1" parse
			// the same on every device locale, and the cast truncates: 25 × 1.1 gives 27.
			if (_defFontSize > 0 && _dicFont.TryGetValue ("scale", out _key)) {
				_txt.fontSize = (int)(_defFontSize * float.Parse (_key, System.Globalization.CultureInfo.InvariantCulture));
			}
			Color _color;
			// "#FFFFFF" is skipped, which leaves the text's current color in place.
			if (_dicFont.TryGetValue ("color", out _key) &&  _key.Length > 0 && _key != "#FFFFFF" && ColorUtility.TryParseHtmlString (_key, out _color)) {
				// Only RGB comes from the config; the text keeps its current alpha.
				_color.a = _txt.color.a;
				_txt.color = _color;
			}
			if (_dicFont.TryGetValue ("dropshadow", out _key) &&  _key.Length > 0 && _key != "#FFFFFF" && ColorUtility.TryParseHtmlString (_key, out _color)) {
				Color _oColor;
				// GetComponents<Shadow> also returns Outline components, since Outline derives
				// from Shadow. Each one gets the new RGB and keeps its own alpha.
				Shadow[] _sh = _txt.GetComponents<Shadow> ();
				if (_sh != null && _sh.Length > 0) {
					for (int i = 0; i < _sh.Length; i++) {
						_oColor = _sh [i].effectColor;
						_oColor.r = _color.r;
						_oColor.g = _color.g;
						_oColor.b = _color.b;
						_sh [i].effectColor = _oColor;
					}
				}
			}
		}
	}

	/// <summary>
	/// Loads whichever path the update branch chose. The callback is not cleared after it runs, so
	/// it stays stored until the next CheckLanguagePack or destruction.
	/// </summary>
	private void CheckLanguageComplete(){
		Init (langResPath);
		if (callback != null) {
			Debug.Log ("[LanguageManager.CheckLanguageComplete] " );
			callback.Invoke ();
		}
	}
}
