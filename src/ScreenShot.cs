/*
 * Saves the current screen as a PNG at one fixed path under the persistent data folder and loads
 * PNG files back as textures. The two coroutines write that file and then run an optional
 * callback, and the LoadScreenShot overloads read it, or another path, through _ReadTexture and
 * ReadPngFile. Loading the default path needs a capture to have finished first.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;


public class ScreenShot
{
	private static string filepath = Application.persistentDataPath +"/Screenshot.png";
	public static string FilePath{
		get{
			return filepath;
		}
	}

	public static string FileName{
		get{
			return System.IO.Path.GetFileName(FilePath);
		}
	}

		public static IEnumerator ICaptureScreenshot( System.Action action = null){
			yield return new WaitForEndOfFrame();
			// Removing the old file first keeps the wait loop below from seeing the previous
			// screenshot.
			File.Delete(FilePath);
			Application.CaptureScreenshot(FileName);
			Debug.Log("ScreenshotPath---->"+ FilePath);
			// CaptureScreenshot writes the file later, so the callback waits until it is there.
			while(!File.Exists(FilePath))
				yield return null;
			if(action != null)
				action();
		}


	public static IEnumerator ITakeScreenShot( System.Action action = null )
	{
		yield return new WaitForEndOfFrame();

		// ------ スクリーンキャプチャ ---------------
		// テクスチャ作る
		Texture2D shot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

		// 画面ピクセル情報をテクスチャへ保存
		shot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);

		// Scales to 500 pixels high and keeps the screen aspect; for example, a 1920x1080 screen
		// gives (int)(500/1080*1920) = 888 by 500.
		TextureScale.Bilinear(shot, (int)(500f/Screen.height*Screen.width),500);
		shot.Apply();
		// ------ スクリーンキャプチャ ---------------
		yield return new WaitForEndOfFrame();
		byte[] bytes = shot.EncodeToPNG();
		UnityEngine.Object.Destroy(shot);

		using (var file = new FileStream(FilePath, FileMode.Create)) 
		{
			try
			{
				var writer = new BinaryWriter(file);
				writer.Write(bytes);

				Debug.Log("ScreenshotPath---->"+ FilePath);
				writer.Close();
				// The callback runs only after the bytes are written; a write failure is logged
				// and skips it.
				if(action != null)
					action();

			}
			catch (System.Exception e)
			{
				Debug.LogWarning("ScreenshotPath---->"+ FilePath);
				Debug.LogWarning( e.Message );
			}
		}
	}

		public static Texture LoadScreenShot(){
			// The default size keeps the screen aspect at 580 high, for example 1031 by 580 on a
			// 1920x1080 screen.
			return _ReadTexture(FilePath, (int)(580f/Screen.height*Screen.width),580);
		}
		public static Texture LoadScreenShot(string path){
			return _ReadTexture(path, (int)(580f/Screen.height*Screen.width),580);
		}

	public static Texture LoadScreenShot( int width,int height)
	{
		return _ReadTexture( FilePath,width,height);
	}

	public static Texture LoadScreenShot(string path,int width,int height){
		return _ReadTexture( path,width,height);
	}

	private static Texture _ReadTexture(string path, int width ,int height)
	{
		byte[] bytes = ReadPngFile(path);
		
		Texture2D shot = new Texture2D( width, height, TextureFormat.RGB24, false );
		// LoadImage resizes the texture to the PNG's own size, so width and height only last when
		// loading fails.
		if( shot.LoadImage( bytes ) )
		{
			shot.name = "截屏\r\r";
			
			shot.filterMode = FilterMode.Bilinear;
			shot.wrapMode = TextureWrapMode.Clamp;
		}
		return shot;
	}

	private static byte[] ReadPngFile(string path)
	{
		byte[] bytes=null;
		// A missing file throws here, outside the try, and reaches the caller; read errors inside
		// it are logged and leave the result null.
		using(var stream = new System.IO.FileStream( path, System.IO.FileMode.Open, System.IO.FileAccess.Read) )
		{
			try{
				BinaryReader reader = new BinaryReader( stream );
				bytes = reader.ReadBytes((int)reader.BaseStream.Length);

				reader.Close();
				Debug.Log("ScreenshotPath---->"+ path);
			}
			catch ( Exception e )
			{
				Debug.LogWarning("ScreenshotPath---->"+ path);
				Debug.LogWarning ( e.Message );
			}
		}

		return bytes;
	}


}
