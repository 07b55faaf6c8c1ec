/*
 * Drives a rewarded video ad through APUnityPlugin as a chain of callbacks. Start calls ready,
 * which initializes the video ad; initialization success asks the plugin to prepare, and success
 * or failure at each step calls OnTrigger, which loads the trigger key and creative ID that play
 * needs. OnAdMoviePlay starts play only after PrepareAdSuccess has set the static isSuccess flag.
 * Every playback or end-card outcome except VideoAdPlaySuccess runs ready again, which clears
 * isSuccess and restarts the chain, and then invokes the caller's action.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// AppP動画広告
/// </summary>
public class ApppMovie : MonoBehaviour
{
    GUIStyle labelStyle; // スタイル
    /// <summary>
    /// Static, so every instance shares it, and each ready call overwrites it with the name of the
    /// latest caller.
    /// </summary>
    static string objectName; //オブジェクトネーム
    /** テクスチャ画像 */
    Texture buttonTexture;

    static bool isDownloadDone = false;
    
    string errorMsg = string.Empty;

    string imageUrl = string.Empty;

    string triggerKey = string.Empty;

    string creativeId = string.Empty;

    string resultText = string.Empty;

    string endcardText = string.Empty;

    string StartText = "動画広告";

    int Playtime = 0;

    /// <summary>
    /// A readiness flag shared by all instances: ready clears it, PrepareAdSuccess sets it, and
    /// OnAdMoviePlay reads it.
    /// </summary>
    static bool isSuccess = false;

    /// <summary>
    /// Holds the callback given to OnAdMoviePlay; every call replaces it, including with null.
    /// </summary>
    System.Action action;

    void Start()
    {
        labelStyle = new GUIStyle();
        labelStyle.fontSize = 30;
        ready();
    }

    /// <summary>
    /// Builds a fresh settings object on each call, passes the keys and this object's name, and
    /// registers InitVideoAdSuccess and InitVideoAdFailure as the two outcomes.
    /// </summary>
    private void ready()
    {
        objectName = this.name;

        APUnityPluginSetting setting = new APUnityPluginSetting();
        setting.setParam(APUnityPluginSetting.iOSVideoAdAppkey, "管理画面附属iOS APP识别ID\r\r\r\r\r\r\r\r\r\r");
        setting.setParam(APUnityPluginSetting.AndroidVideoAdAppKey, "YOUR_ANDROID_APP_KEY");
        
        setting.setParam(APUnityPluginSetting.callbackInitVideoAdObject,objectName);
        APUnityPlugin.InitVideoAdd(setting,InitVideoAdSuccess,InitVideoAdFailure);
        isSuccess = false;
    }

    void InitVideoAdSuccess()
    {
        Debug.Log("Success InitVideoAdCallback On Unity");

        APUnityPluginSetting setting = new APUnityPluginSetting();

        setting.setParam(APUnityPluginSetting.callbackPrepareAdDelegateObject, objectName);
        APUnityPlugin.PrepareAdDelegate(setting, PrepareAdSuccess, PrepareAdFailure);
        // OnTrigger is called here and again from the prepare callbacks, so a successful start can
        // load the trigger twice; LoadTriggerSuccess just overwrites the stored values.
        OnTrigger();
    }

    void InitVideoAdFailure(string error)
    {
        errorMsg = error;

        Debug.Log("Fail InitVideoAdCallback On Unity. msg => " + error);

        // The trigger is still requested after a failed initialization, but isSuccess stays false,
        // so OnAdMoviePlay will not play.
        OnTrigger();
    }
    void PrepareAdSuccess()
    {
        Debug.Log("Success PrepareAdCallback On Unity");

        isSuccess = true;

        OnTrigger();
    }
    void PrepareAdFailure(string error)
    {
        errorMsg = error;
        Debug.Log("Fail prepareAdFailure On Unity. msg => " + error);
        OnTrigger();
    }

    private void OnTrigger()
    {
        APUnityPluginSetting setting = new APUnityPluginSetting();
        setting.setParam(APUnityPluginSetting.iOSVideoAdTriggerKey, "管理画面附属iOS 诱导识别ID\r\r\r\r\r\r");
        setting.setParam(APUnityPluginSetting.AndroidVideoAdTriggerKey, "YOUR_ANDROID_TRIGGER_KEY");
        // Uses this.name here rather than the static objectName.
        setting.setParam(APUnityPluginSetting.callbackLoadTriggerObject, this.name);

        APUnityPlugin.LoadTrigger(
                setting,
                LoadTriggerSuccess,
                LoadTriggerFailure
        );
    }
    void LoadTriggerSuccess(string responseText)
    {
        Dictionary<string, string> results = APUnityPlugin.parseObjectToDictionary(responseText);

        // バナー表示させるための情報
        imageUrl = APUnityPlugin.getTriggerUrl(results);
        // play sends these values back to the plugin. LoadTriggerFailure only logs, so a failed
        // load leaves the previous values in place, which are empty strings on the first run.
        triggerKey = APUnityPlugin.getTriggerKey(results);
        creativeId = APUnityPlugin.getCreativeId(results);
    }
    void LoadTriggerFailure(string error)
    {
        Debug.Log("Fail LoadTriggerCallback On Unity. msg => " + error);
    }

    void play()
    {
        // Lets the screen rotate freely before playback starts.
        Screen.orientation = ScreenOrientation.AutoRotation;
        
        APUnityPluginSetting setting = new APUnityPluginSetting();

        // A new user ID is created on every play call, and the same ID is sent for both platforms.
        string userId = APUnityPlugin.CreateRegisteredUserId(15);
        setting.setParam(APUnityPluginSetting.iOSVideoAdTriggerKey, triggerKey);
        setting.setParam(APUnityPluginSetting.iOSVideoAdCreativeId, creativeId);
        setting.setParam(APUnityPluginSetting.iOSVideoAdUserId, userId);
        setting.setParam(APUnityPluginSetting.iOSVideoAdSecretKey, "管理画面附属iOS 奖金秘籍键\r\r\r\r\r\r\r\r");

        setting.setParam(APUnityPluginSetting.AndroidVideoAdTriggerKey, triggerKey);
        setting.setParam(APUnityPluginSetting.AndroidVideoAdCreativeId, creativeId);
        setting.setParam(APUnityPluginSetting.AndroidVideoAdUserId, userId);
        setting.setParam(APUnityPluginSetting.AndroidVideoAdSecretKey, "YOUR_ANDROID_SECRET_KEY");

        // 送客完了コールバック先指定と、ビデオ広告完了後の送客画面を出すかどうかを指定できます。従来のNotificationを使った方法よりもシンプルで、わかりやすく、複数同時使用が可能です。
        setting.setParam(APUnityPluginSetting.callbackOnTriggerClickObject,this.name);
        setting.setParam(APUnityPluginSetting.isReceiveEndcardEventNotification, true);
        
        APUnityPlugin.OnTriggerClick(
                setting,
                VideoAdPlaySuccess,
                VideoAdPlayFailure,
                VideoAdEndcardClose,
                VideoAdEndcardFailure
        );
    }


    
    //動画広告再生が成功すると呼び出されるコールバックメソッド
    void VideoAdPlaySuccess(string responseText)
    {
        Dictionary<string, string> results = APUnityPlugin.parseObjectToDictionary(responseText);

        string rewardAmount = string.Empty;
        // If a key is absent, TryGetValue sets the string to null, which concatenation treats as
        // empty; e.g. with RewardAmount "10" and no RewardUnit, the unit part of resultText is
        // blank.
        results.TryGetValue("RewardAmount", out rewardAmount);

        string rewardUnit = string.Empty;
        results.TryGetValue("RewardUnit", out rewardUnit);

        string consumerLinkageUserId = string.Empty;
        results.TryGetValue("USERID", out consumerLinkageUserId);
        
        resultText = "报酬是\r" + rewardAmount + "\r\n" + "报酬单位是" + rewardUnit + "\r\n" + "用户名是\r" + consumerLinkageUserId;
        isDownloadDone = false;
    }


    //広告の再生or閲覧に失敗した場合呼び出されるコールバックメソッド
    //アプリの報酬動画枠に、広告の供給が無い場合などが、発生条件です。
    void VideoAdPlayFailure(string error)
    {
        // Running ready clears isSuccess, so OnAdMoviePlay ignores requests until a new
        // PrepareAdSuccess arrives; EndEvent then reports the end to the caller.
        ready();
        EndEvent();
    }

    //動画広告の効果Efxの終了後（エンドカード終了後）すぐ呼び出されるコールバックメソッド
    void VideoAdEndcardClose()
    {
        // Same reset-then-notify sequence as VideoAdPlayFailure.
        ready();
        EndEvent();
    }

    //エンドカードの描画、再生に失敗した場合に呼び出されるコールバックメソッド
    void VideoAdEndcardFailure(string error)
    {
        // Same reset-then-notify sequence as VideoAdPlayFailure.
        ready();
        EndEvent();
    }

    /// <summary>
    /// Takes an optional completion action. If the ad is not yet prepared, the action is stored but
    /// play is not started and the action is not called now.
    /// </summary>
    public void OnAdMoviePlay(System.Action _action = null)
    {
        action = _action;
        if (isSuccess)
        {
            play();
        }
    }

    /// <summary>
    /// Does nothing when no action was given.
    /// </summary>
    void EndEvent()
    {
        if (action != null)
        {
            action();
        }
    }
}
