/*
 * Holds advertising configuration as a Unity ScriptableObject asset that is edited through
 * serialized fields and read through read-only properties. Three nested serializable groups carry
 * the settings: Nend banner, rectangle, icon and interstitial parameters; WebView banner and
 * rectangle entries with placement and type; and AppP wall and movie identifiers. The properties
 * return the live lists and objects, not copies, so a caller that modifies them changes the
 * asset's data. When the asset is enabled, OnEnable runs Init, which passes on to the Nend group's
 * Init.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdSetting : ScriptableObject
{
	[SerializeField]
	Nend NEND;
	[SerializeField]
	WebView _Web;
	[SerializeField]
	ApppInfo アプリプロモーション;

    public Nend NendParams
	{
		get
		{
			return NEND;
		}
	}
	
	public WebView WebViewParams
	{
		get
		{
			return _Web;
		}
	}

    public ApppInfo Appp
    {
        get
        {
            return アプリプロモーション;
        }
    }
    /// <summary>
    /// Unity invokes this when the asset is loaded or created, and it is the only caller of Init in
    /// this class.
    /// </summary>
    private void OnEnable()
    {
		Init();
    }
    private void Init()
    {
        NEND.Init();
    }

    /// <summary>
    /// Each list entry pairs a name with its parameter object, so finding an entry by name is left
    /// to the caller and duplicate names are not prevented here.
    /// </summary>
    [System.Serializable]
	public class Nend
	{
        [System.Serializable]
		public class BannerList
		{
			public string              name;
			public NendBannerParam     パラメータ;
		}
        [System.Serializable]
        public class IconList
        {
            public string             name;
            public NendIconParam      パラメータ;
        }

        [System.Serializable]
        public class InterList
        {
            public string              name;
            public NendIconParam       パラメータ;
        }

        /// <summary>
        /// A single interstitial parameter object, unlike the named lists below.
        /// </summary>
        [SerializeField]
		NendInterParam インタースティシャル;
		[SerializeField]
		List<BannerList> バナーリスト = new List<BannerList>();
        /// <summary>
        /// Rectangle entries reuse the BannerList type, so each one also carries a NendBannerParam.
        /// </summary>
        [SerializeField]
		List<BannerList> レクタングルリスト = new List<BannerList>();
        [SerializeField]
        List<IconList> アイコンリスト = new List<IconList>();
		

		public List<BannerList> BannersList
		{
			get
			{
				return バナーリスト;
			}
		}
		public List<BannerList> RectangleList
		{
			get
			{
				return レクタングルリスト;
			}
		}
        public List<IconList> IconsList
        {
            get
            {
                return アイコンリスト;
            }
        }
		public NendInterParam Interstitial
		{
			get
			{
				return インタースティシャル;
			}
		}

        public void Init()
        {
        }
	}

	[System.Serializable]
	public class WebView
    {
        /// <summary>
        /// The numeric values are explicit, so reordering the members does not change the integers
        /// Unity stores for existing entries.
        /// </summary>
        public enum Gravity
        {
            TOP_CENTER = 0,
            BOTTOM_CENTER = 1,
        }

        public enum Type
        {
            Normal = 0,		//アドネットワーク
            UpScreen = 1,	//上画面のみ
            Other1 = 2,	//未定
            Other2 = 3,	//未定
            Other3 = 4,	//未定
            Other4 = 5,	//未定
            Other5 = 6,	//未定
            Other6 = 7,	//未定
            Other7 = 8,	//未定
            Other8 = 9,	//未定
            Other9 = 10,	//未定
            Other10 = 11,	//未定
        }
    	[System.Serializable]
    	public class BannerList
    	{
            public string name;
            /// <summary>
            /// A new entry defaults to not displaying automatically, top-center placement and the
            /// Normal type.
            /// </summary>
            public bool automaticDisplay = false;
            public Gravity gravity = Gravity.TOP_CENTER;
            public Type type = Type.Normal;
            /// <summary>
            /// This is the lower-cased enum name, e.g. Type.UpScreen gives "upscreen" and Other10
            /// gives "other10", so renaming an enum member changes this string.
            /// </summary>
            public string TypeToString
            {
                get
                {
                    return type.ToString().ToLower();
                }
            }
        }

    	[SerializeField]
    	List<BannerList> バナーリスト = new List<BannerList>();
		[SerializeField]
		List<BannerList> レクタングルリスト = new List<BannerList>();
		
		public List<BannerList> BannersList
		{
			get
			{
				return バナーリスト;
			}
		}
		
		public List<BannerList> RectangleList
		{
			get
			{
				return レクタングルリスト;
			}
		}
    }

	[System.Serializable]
	public class ApppInfo
	{
		[System.Serializable]
		public class ApppWall
		{
        	public string アプリ識別ID;

            /// <summary>
            /// Passes the ID and five characters (space, newline, tab, comma, period) to
            /// MultipleContains; when it returns true, a fixed message is returned in place of the
            /// ID, otherwise a labelled line. A null ID throws NullReferenceException at the
            /// ToString call.
            /// </summary>
            public string InfoAppID()
            {
                string str = string.Empty;
            
                if (アプリ識別ID.ToString().MultipleContains(new string[5] { " ", "\n", "\t", ",", "." }))
                {
                    str = "含有无效文字\r\r\r\r\r\r\r\r\r\r";
                }
                else
                {
                    str = "APP识别ID：" + アプリ識別ID;
                }
                return str;
            }
        }

		[System.Serializable]
		public class ApppMovie
		{
        	public string アプリ識別ID;
        	public string 誘導枠識別ID;
        	public string リワード用秘密鍵;
            /// <summary>
            /// Same check and message scheme as ApppWall.InfoAppID, applied to this class's own ID.
            /// </summary>
            public string InfoAppID()
            {
                string str = string.Empty;

                if (アプリ識別ID.ToString().MultipleContains(new string[5] { " ", "\n", "\t", ",", "." }))
                {
                    str = "含有无效文字\r\r\r\r\r\r\r\r\r\r";
                }
                else
                {
                    str = "APP识别ID：" + アプリ識別ID;
                }
                return str;
            }
            /// <summary>
            /// Same check as InfoAppID, applied to 誘導枠識別ID with its own label.
            /// </summary>
            public string InfoInductionID()
            {
                string str = string.Empty;

                if (誘導枠識別ID.ToString().MultipleContains(new string[5] { " ", "\n", "\t", ",", "." }))
                {
                    str = "含有无效文字\r\r\r\r\r\r\r\r\r\r";
                }
                else
                {
                    str = "诱导识别ID：\r" + 誘導枠識別ID;
                }
                return str;
            }
            /// <summary>
            /// Same check as InfoAppID, applied to リワード用秘密鍵 with its own label.
            /// </summary>
            public string InfoWordID()
            {
                string str = string.Empty;

                if (リワード用秘密鍵.ToString().MultipleContains(new string[5] { " ", "\n", "\t", ",", "." }))
                {
                    str = "含有无效文字\r\r\r\r\r\r\r\r\r\r";
                }
                else
                {
                    str = "奖金秘籍键：\r\r\r" + リワード用秘密鍵;
                }
                return str;
            }
        }
		
		public ApppWall ウォール;
		public ApppMovie 動画;
	}
}
