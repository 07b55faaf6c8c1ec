/*
 * Each test builds a small scene through Scene, which registers a builder with Engine, starts a
 * GameRun and runs one second of game time. The test then calls the component the way a button or
 * script would, and steps Engine.Frame so that web requests and coroutines can finish. Results are
 * checked in GameRun.Log, PlayerPrefs, LocalServer.Received and the state of the built objects.
 * The constructor starts LocalServer for each test and remembers its data folder, and Dispose puts
 * that folder back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GameServer;
using ScenePlayer;
using UnityEngine;
using Xunit;

namespace Tests {
	// Components no scene of the game calls: movie cards, sharing, screenshots, video ad, app data counts, ad settings.
	// Each is built as a scene would hold it and called as a button or another script would call it.
	public class ComponentTests : IDisposable {
		/// <summary>
		/// CountUrl is the endpoint given to AppliDataTransmission and expected at the start of its
		/// logged requests. Share is the prefix expected in LocalServer.Received for share
		/// requests.
		/// </summary>
		const string CountUrl = "http://game-server.example/schoolhorror/count.php", Share = "http://share-server.example/schoolhorror/";
		/// <summary>
		/// This is kept so that Dispose can restore it, because the Social test points the server
		/// at other data folders.
		/// </summary>
		readonly string serverData;

		/// <summary>
		/// xUnit makes a new instance for each test, so the server is started and its folder is
		/// read again before every test.
		/// </summary>
		public ComponentTests() {
			LocalServer.Start();
			serverData = LocalServer.DataFolder;
		}

		/// <summary>
		/// The check on Engine.Errors fails a test that logged an engine error even when all of its
		/// own asserts passed.
		/// </summary>
		public void Dispose() {
			LocalServer.DataFolder = serverData;
			Assert.Empty(Engine.Errors);
		}

		/// <summary>
		/// This keeps log order, so an index such as [1] means the second matching line, and
		/// Logged("503") counts failed requests.
		/// </summary>
		static List<string> Logged(string prefix) => GameRun.Log.Where(m => m.StartsWith(prefix)).ToList();

		// Builds the objects as a scene in a fresh run and lets it start (a second of game time).
		static void Scene(Action build) {
			Engine.RegisterScene("components", build);
			new GameRun("components");
			Engine.Run(1);
		}

		// Runs the static coroutines of ScreenShot, as the game's screens would.
		class Host : MonoBehaviour {}
		/// <summary>
		/// The builder sets host only when Scene runs it, so host is filled by the time Scene
		/// returns.
		/// </summary>
		static Host HostScene() {
			Host host = null;
			Scene(() => host = new GameObject("Host").AddComponent<Host>());
			return host;
		}

		// --- MoviePopUp ---
		// Pictures face the camera at z 0, the cards below them; the popup's cover lies in front (z -5) over the whole screen.
		static GameObject Obj(string name, GameObject parent, Vector3 at, float box = 0, bool collider = true, bool active = true) {
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent.transform, false);
			go.transform.localPosition = at;
			if(box > 0)
				Build.Add<BoxCollider>(go, "size", new Vector3(box, box, 1), "enabled", collider);
			go.SetActive(active);
			return go;
		}

		/// <summary>
		/// These are filled by MovieScene's builder and read by the two movie card tests.
		/// </summary>
		MoviePopUp movie; GameObject root, cover, pictureUp, popUp; GameObject[] cards, pictures;

		// owned: the progress saved before the scene loads.
		void MovieScene(Action owned = null) {
			Scene(() => {
				// The owned action runs before any object is made, so the progress is already in
				// PlayerPrefs when MoviePopUp first runs.
				owned?.Invoke();
				root = new GameObject("MoviePopUp");
				// The cover is 5000 wide so that it spans every card and picture; its collider
				// starts off.
				cover = Obj("MovieAllCollider", root, new Vector3(0, 0, -5), 5000, false);
				// Cards 1 to 3 sit at x 100, 200 and 300 with their colliders off. The tests
				// expect MoviePopUp to turn on one card for each card owned.
				cards = Enumerable.Range(1, 3).Select(n => Obj("Card" + n, root, new Vector3(n * 100, -200, 0), 50, false)).ToArray();
				pictureUp = Obj("PictureUp", root, Vector3.zero, active: false);
				// The pictures hang under the inactive PictureUp and are inactive themselves, but
				// their colliders start on.
				pictures = Enumerable.Range(1, 3).Select(n => Obj("picture_" + n, pictureUp, new Vector3(n * 100, 0, 0), 50, true, false)).ToArray();
				popUp = Obj("PicturePopUp", root, Vector3.zero, active: false);
				Camera camera = new GameObject("PictureCamera").AddComponent<Camera>();
				// With the camera at z -10, a ray from ScreenPointToRay runs along +z, so an
				// enabled cover at z -5 is met before a picture at z 0.
				camera.transform.position = new Vector3(0, 0, -10);
				// Each card gets its tk2dSprite here, so Sprite reads the same component that the
				// popup was given.
				movie = Build.Add<MoviePopUp>(root, "MoviePopUpObj", root, "MovieAllCollider", cover, "CardSprite", cards.Select(c => c.AddComponent<tk2dSprite>()).ToArray(),
					"PictureUpObj", pictureUp, "PictureObj", pictures, "PicturePopUpObj", popUp, "PictureCamera", camera);
			});
		}

		/// <summary>
		/// Press and release fall in separate frames, so code that reacts to either one runs in its
		/// own frame.
		/// </summary>
		static void Touch(GameObject target) {
			Engine.SetMouse(target.transform.position, true);
			Engine.Frame();
			Engine.SetMouse(target.transform.position, false);
			Engine.Frame();
		}

		/// <summary>
		/// A card whose sprite name was never set gives null, which the tests expect for cards not
		/// yet got.
		/// </summary>
		static string Sprite(GameObject card) => card.GetComponent<tk2dSprite>().spriteName;
		static bool[] Colliders(GameObject[] objects) => objects.Select(o => o.collider.enabled).ToArray();

		[Fact]
		public void MovieCardsRestoreRevealTheNextAndOpenItsPictureByTouch() {
			// One card is already owned: CardGetCnt is 1 and Card1 is 1.
			MovieScene(() => { PlayerPrefs.SetInt("CardGetCnt", 1); PlayerPrefs.SetInt("Card1", 1); });
			Assert.Equal(new[] { true, false, false }, Colliders(cards));
			Assert.Equal(new[] { "movie_card_1", null, null }, cards.Select(Sprite));
			Assert.False(root.activeSelf);

			// Getting the next card raises the count to 2, stores Card2 as 2, and shows picture 2
			// with both PictureUp and the popup open.
			movie.CardGetAction();
			Assert.Equal(2, PlayerPrefs.GetInt("CardGetCnt"));
			Assert.Equal(2, PlayerPrefs.GetInt("Card2"));
			Assert.Equal(new[] { true, true, false }, Colliders(cards));
			Assert.Equal(new[] { "movie_card_1", "movie_card_2", null }, cards.Select(Sprite));
			Assert.Equal(new[] { false, true, false }, pictures.Select(p => p.activeSelf));
			Assert.True(pictureUp.activeSelf && popUp.activeSelf);

			movie.MoviePopUpOn();
			// Touching picture 2 turns off only its own collider; PicturePopUpOff turns it back
			// on.
			Touch(pictures[1]);
			Assert.Equal(new[] { true, false, true }, Colliders(pictures));
			movie.PicturePopUpOff();
			Assert.False(popUp.activeSelf);
			Assert.Equal(new[] { true, true, true }, Colliders(pictures));
			movie.PictureUpOff();
			Assert.False(pictureUp.activeSelf || pictures.Any(p => p.activeSelf));
			movie.MoviePopUpOff();
			Assert.False(root.activeSelf);
		}

		[Fact]
		public void MovieCardsFromNoneStopAtTheLimitAndThePopUpCoverTakesTouches() {
			MovieScene();
			Assert.Equal(new[] { false, false, false }, Colliders(cards));
			movie.CardGetAction();
			Assert.Equal(new[] { true, false, false }, pictures.Select(p => p.activeSelf));
			// Six more calls after the first stop the count at 5 even though there are only three
			// cards, and card 3 keeps its sprite.
			for(int i = 0; i < 6; i++)
				movie.CardGetAction();
			Assert.Equal(5, PlayerPrefs.GetInt("CardGetCnt"));
			Assert.Equal("movie_card_3", Sprite(cards[2]));
			Assert.True(pictures[2].activeSelf);

			movie.MoviePopUpOn();
			movie.PicturePopUpOn();
			// While the cover's collider is on, touching picture 3 leaves its collider on, because
			// the touch is expected to land on the cover.
			Assert.True(popUp.activeSelf && cover.collider.enabled);
			Touch(pictures[2]);
			Assert.True(pictures[2].collider.enabled);
			movie.PictureUp3On();
			movie.PictureUp1On();
			// After PictureUp3On and then PictureUp1On, pictures 1 and 3 have their colliders off
			// and picture 2 keeps its collider on.
			Assert.Equal(new[] { false, true, false }, Colliders(pictures));
			movie.PictureUpOff();
			Assert.False(cover.collider.enabled);
		}

		// --- Social ---
		Social SocialScene(Social.SNSType type) {
			Social social = null;
			Scene(() => social = Build.Add<Social>(new GameObject("Social"), "type", type));
			return social;
		}

		/// <summary>
		/// The expected text is read from the files the local server serves, so the tests follow
		/// that data rather than a copied string.
		/// </summary>
		string ServerText(string path) => File.ReadAllText(Path.Combine(serverData, "share-server.example/schoolhorror", path));

		[Fact]
		public void TweetOpensTheLinkWithTheServersTextEscaped() {
			SocialScene(Social.SNSType.Twitter).OnSNS();
			Engine.Frame();	// the request is done by the next frame
			Assert.Equal("[OpenURL] https://twitter.com/intent/tweet?&text=" + WWW.EscapeURL(ServerText("twitter/str_a.php")), Assert.Single(Logged("[OpenURL]")));
			// OnSNS sends com=0; LINE(5) in the next test sends com=5.
			Assert.Contains("POST " + Share + "twitter/str_a.php?os=android com=0", LocalServer.Received);
		}

		[Fact]
		public void SharingByFieldAllFallbackFailedFetchAndFaceBook() {
			Social social = SocialScene(Social.SNSType.FaceBook);
			social.OnSNS();	// opens nothing: the one link below is LINE's
			// LINE switches the type to LINE before it sends, as the assert on social.type shows.
			social.LINE(5);
			Engine.Frame();
			Assert.Equal(Social.SNSType.LINE, social.type);
			Assert.Equal("[OpenURL] http://line.me/R/msg/text/?" + WWW.EscapeURL(ServerText("line/str_a.php")), Assert.Single(Logged("[OpenURL]")));
			Assert.Contains("POST " + Share + "line/str_a.php?os=android com=5", LocalServer.Received);
			social.Twitter(3);
			Engine.Frame();
			Assert.Equal(2, Logged("[OpenURL]").Count);
			Assert.StartsWith("[OpenURL] https://twitter.com/", Logged("[OpenURL]")[1]);

			// With type All, nothing is opened. One Share line is logged instead, holding the
			// Twitter text, two spaces and the screenshot path.
			social.type = Social.SNSType.All;
			social.OnSNS();
			Engine.Frame();
			Assert.Equal("[Social] Share " + ServerText("twitter/str.php") + "  " + ScreenShot.FilePath, Assert.Single(Logged("[Social]")));

			// An empty str.php served from a new folder makes the share fall back to the fixed
			// text checked below.
			string empty = Path.Combine(Engine.DataPath, "server", "share-server.example/schoolhorror/twitter");
			Directory.CreateDirectory(empty);
			File.WriteAllText(Path.Combine(empty, "str.php"), "");
			LocalServer.DataFolder = Path.Combine(Engine.DataPath, "server");
			social.OnSNS();
			Engine.Frame();
			Assert.Equal(2, Logged("[Social]").Count);
			Assert.Equal("[Social] Share 扩散！  " + ScreenShot.FilePath, Logged("[Social]")[1]);

			// Nothing here creates this folder. Each of the two requests is expected to log a line
			// starting with 503 and to open or share nothing.
			LocalServer.DataFolder = Path.Combine(Engine.DataPath, "down");
			social.OnSNS();
			social.LINE(0);
			Engine.Frame();
			Assert.Equal(2, Logged("503").Count);
			Assert.Equal(2, Logged("[OpenURL]").Count);
			Assert.Equal(2, Logged("[Social]").Count);
		}

		// --- ScreenShot ---
		[Fact]
		public void ScreenShotWritesAScaledPngBeforeItCallsBackAndReadsItBack() {
			Host host = HostScene();
			// Removing any old file makes the callback's File.Exists check speak only for the new
			// capture.
			Directory.CreateDirectory(Path.GetDirectoryName(ScreenShot.FilePath));
			File.Delete(ScreenShot.FilePath);
			bool? written = null;
			host.StartCoroutine(ScreenShot.ITakeScreenShot(() => written = File.Exists(ScreenShot.FilePath)));
			Engine.Frame();
			// After one frame the callback has not run yet; it runs in the second frame, with the
			// file already written.
			Assert.Null(written);
			Engine.Frame();
			Assert.True(written);

			// The 640x1136 screen scaled to 500 high; read back at the file's size, not the 580 high asked.
			Texture shot = ScreenShot.LoadScreenShot();
			// The width follows from 640 × 500 / 1136 = 281.7, which is cut down to 281 and not
			// rounded up.
			Assert.Equal((281, 500), (shot.width, shot.height));
			Assert.Equal("截屏\r\r", shot.name);
		}

		[Fact]
		public void CaptureCallsBackOnceTheNewScreenIsWrittenAndAMissingFileThrows() {
			Host host = HostScene();
			string path = Path.Combine(Engine.DataPath, ScreenShot.FileName);
			File.WriteAllText(path, "old");	// an earlier capture's file
			bool? written = null;
			// The callback tests the first byte against 0x89, the first byte of the PNG signature,
			// which the text file "old" does not have.
			host.StartCoroutine(ScreenShot.ICaptureScreenshot(() => written = File.ReadAllBytes(path)[0] == 0x89));
			// Nothing runs before the first frame, so the callback cannot have used the old file
			// yet.
			Assert.Null(written);
			Engine.Frame();
			Engine.Frame();
			Assert.True(written);	// a PNG, not the old file

			Assert.Throws<FileNotFoundException>(() => ScreenShot.LoadScreenShot(Path.Combine(Engine.DataPath, "none.png")));
		}

		// --- ApppMovie ---
		ApppMovie MovieAdScene() {
			ApppMovie ad = null;
			Scene(() => ad = new GameObject("ApppMovie").AddComponent<ApppMovie>());
			return ad;
		}

		[Fact]
		public void VideoAdPlaysOncePreparedBuildsTheRewardAndPreparesAgainAtTheEnd() {
			ApppMovie ad = MovieAdScene();
			// Preparing happened once during the scene's first second.
			Assert.Single(Logged("Success PrepareAdCallback"));
			Assert.Equal("[VideoAd] LoadTrigger YOUR_ANDROID_TRIGGER_KEY", Logged("[VideoAd] LoadTrigger").Last());
			int ended = 0;
			ad.OnAdMoviePlay(() => ended++);
			// The user name is the last space-separated word of the click line, and the reward
			// text must end with it.
			string user = Assert.Single(Logged("[VideoAd] OnTriggerClick YOUR_ANDROID_TRIGGER_KEY ")).Split(' ').Last();
			Engine.Frame();	// the SDK's answer: played, then the end card closed
			// resultText is private, so it is read through reflection.
			Assert.Equal("报酬是\r1\r\n报酬单位是point\r\n用户名是\r" + user, typeof(ApppMovie).GetField("resultText", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ad));
			Assert.Equal(1, ended);
			// InitVideoAdd is logged a second time after the ad ends, which is how it prepares
			// again.
			Assert.Equal(2, Logged("[VideoAd] InitVideoAdd").Count);

			ad.OnAdMoviePlay(() => ended += 10);	// not prepared again yet
			Assert.Single(Logged("[VideoAd] OnTriggerClick"));
			// The extra second lets preparing finish, so the next play is clicked. ended stays 1
			// because the +10 action given before was never run and this call passes no action.
			Engine.Run(1);
			ad.OnAdMoviePlay();
			Assert.Equal(2, Logged("[VideoAd] OnTriggerClick").Count);
			Assert.Equal(1, ended);
		}

		// The SDK's failure answers come as messages to the object named in the settings.
		[Fact]
		public void VideoAdFailuresLoadTheTriggerOrPrepareAgainAndRunTheAction() {
			ApppMovie ad = MovieAdScene();
			int triggers = Logged("[VideoAd] LoadTrigger").Count, ended = 0;
			// Each of these two failures loads the trigger again, which gives the two extra
			// LoadTrigger lines.
			ad.gameObject.SendMessage("InitVideoAdFailure", "offline");
			ad.gameObject.SendMessage("PrepareAdFailure", "no fill");
			Assert.Equal(triggers + 2, Logged("[VideoAd] LoadTrigger").Count);
			ad.OnAdMoviePlay(() => ended++);
			// A play failure and an end card failure each run the pending action, so ended reaches
			// 2.
			ad.gameObject.SendMessage("VideoAdPlayFailure", "no ad");
			ad.gameObject.SendMessage("VideoAdEndcardFailure", "broken");
			Assert.Equal(2, ended);
			Assert.Equal(3, Logged("[VideoAd] InitVideoAdd").Count);
		}

		// --- AppliDataTransmission ---
		static void CountScene() => Scene(() => Build.Add<AppliDataTransmission>(new GameObject("AppliDataTransmission"), "URL", CountUrl));

		[Fact]
		public void LoginCountIsSentWithTodaysDateUnderTheIndicator() {
			CountScene();
			AppliDataTransmission.DataTransmission(DataType.ログインカウント, true);
			Engine.Frame();	// the request is done by the next frame
			// The whole log is compared in order. The key is today's date in yyyyMMdd form, and
			// the indicator wraps the request and its answer.
			Assert.Equal(new[] { "[Indicator] Start Small", CountUrl + "?mode=login&key=" + DateTime.Today.ToString("yyyyMMdd") + "&count=1",
				"DataTransmission::Transmission", "成功 : OK", "[Indicator] Stop" }, GameRun.Log);
		}

		[Fact]
		public void StageAndWeaponCountsReadTheSessionAndNothingIsSentWhenNotAsked() {
			CountScene();
			Session.SetString("游戏舞台\r\r\r", "7");
			Session.SetString("购买武器", "sword");
			AppliDataTransmission.DataTransmission(DataType.ステージ別クリアカウント, true);
			AppliDataTransmission.DataTransmission(DataType.ステージ別プレイカウント, true);
			AppliDataTransmission.DataTransmission(DataType.武器所持ユーザーカウント, true);
			// The three URLs are logged at once, before any frame, and they take the stage and
			// weapon from the Session values set above.
			Assert.Equal(new[] { "goal&key=Goal7", "play&key=7", "weapon&key=sword" }.Select(k => CountUrl + "?mode=" + k + "&count=1"), Logged(CountUrl));
			Engine.Frame();
			Assert.Equal(3, Logged("成功 : OK").Count);

			GameRun.Log.Clear();
			// With false, only the indicator starts and stops, and no request is logged.
			AppliDataTransmission.DataTransmission(DataType.ログインカウント, false);
			Engine.Frame();
			Assert.Equal(new[] { "[Indicator] Start Small", "[Indicator] Stop" }, GameRun.Log);
		}

		// --- AdSetting ---
		[Fact]
		public void AdSettingListsAndLabelledIds() {
			// Reset clears the engine, so CreateInstance runs without a scene. Its filling of
			// serializable fields is what makes WebViewParams and Appp usable without null checks.
			Engine.Reset();
			AdSetting ad = ScriptableObject.CreateInstance<AdSetting>();
			ad.WebViewParams.RectangleList.Add(new AdSetting.WebView.BannerList { type = AdSetting.WebView.Type.UpScreen });
			Assert.Equal("upscreen", ad.WebViewParams.RectangleList[0].TypeToString);

			ad.Appp.ウォール.アプリ識別ID = "wall1";
			ad.Appp.動画.アプリ識別ID = "app1";
			ad.Appp.動画.誘導枠識別ID = "trigger1";
			ad.Appp.動画.リワード用秘密鍵 = "secret1";
			Assert.Equal("APP识别ID：wall1", ad.Appp.ウォール.InfoAppID());
			Assert.Equal("APP识别ID：app1", ad.Appp.動画.InfoAppID());
			Assert.Equal("诱导识别ID：\rtrigger1", ad.Appp.動画.InfoInductionID());
			Assert.Equal("奖金秘籍键：\r\r\rsecret1", ad.Appp.動画.InfoWordID());
		}

		[Fact]
		public void AdIdsWithASpaceNewlineTabCommaOrDotAreInvalid() {
			Engine.Reset();
			AdSetting ad = ScriptableObject.CreateInstance<AdSetting>();
			// Each of the five separators makes all four Info methods return the same invalid-text
			// message.
			foreach(string bad in new[] { "a b", "a\nb", "a\tb", "a,b", "a.b" }) {
				ad.Appp.ウォール.アプリ識別ID = ad.Appp.動画.アプリ識別ID = ad.Appp.動画.誘導枠識別ID = ad.Appp.動画.リワード用秘密鍵 = bad;
				foreach(string info in new[] { ad.Appp.ウォール.InfoAppID(), ad.Appp.動画.InfoAppID(), ad.Appp.動画.InfoInductionID(), ad.Appp.動画.InfoWordID() })
					Assert.Equal("含有无效文字\r\r\r\r\r\r\r\r\r\r", info);
			}
		}
	}
}
