/*
 * Prepares image files in the app's persistent data folder and passes them to the share functions.
 * On Awake the bundled icon and the default share image are each written as PNG if their file is
 * missing. Each share call asks ShareScreenShotController to capture a texture under a fixed file
 * name. After a fixed delay it passes the matching path from the Get…Fullpath helpers to
 * HEPlatform.Share or HEShareKit.WXShareImage.
 */
using UnityEngine;
using System.Collections;

public class ShareManager : HESingleton<ShareManager>
{
    [SerializeField]
    private Texture2D m_AppIcon;

    [SerializeField]
    private Texture2D m_ShareImg;

    [SerializeField]
    private ShareScreenShotController m_ShareScreenShotController;

    /// <summary>
    /// These are file names under persistentDataPath; a capture call and its path getter must use
    /// the same name for the shared file to be the captured one.
    /// </summary>
    public static string wechatShareIconName = "wecaht_image_to_share.png";
    public static string wechatLoginShareName = "login_image_to_share.png";
    public static string wechatGameOverShareName = "gameover_image_to_share.png";
    public static string wechatNewAchievementShareName = "newachievement_image_to_share.png";

    public static string globalShareName = "default_image_to_share.png";

    private void Awake()
    {
        ExtractShareData();
    }

    public void ExtractShareData()
    {
        // Files are written only when absent, so a changed texture is not exported again while an
        // older file remains.
        if (!System.IO.File.Exists(GetShareIconFullpath()))
        {
            // EncodeToPNG needs the texture to be readable.
            byte[] bytes = m_AppIcon.EncodeToPNG();
            string filePath = Application.persistentDataPath + "/" + wechatShareIconName;
            System.IO.File.WriteAllBytes(filePath, bytes);
        }
        if (!System.IO.File.Exists(GetGlobalShareFullpath()))
        {
            byte[] bytes = m_ShareImg.EncodeToPNG();
            string filePath = Application.persistentDataPath + "/" + globalShareName;
            System.IO.File.WriteAllBytes(filePath, bytes);
        }
    }

    public void ShareNormalWechat(string msg)
    {
        // The normal share goes through the login-image flow.
        ShareLoginWechat(msg);
    }

    public void ShareLoginWechat(string msg)
    {
        m_ShareScreenShotController.CaptureLoginTexture(wechatLoginShareName, msg);
        // The share runs 0.5 s after the capture request, in scaled time.
        Invoke("TempDefaultShareForWeChat", 0.5f);
    }

    private void TempDefaultShareForWeChat()
    {
        HEPlatform.Share(string.Empty, HESingleton<ShareManager>.Instance.GetShareLoginFullpath(), "https://play.google.com/store/apps/details?id=com.example.Alien");
    }

    public void ShareGameOverWechat(string msg, int score)
    {
        m_ShareScreenShotController.CaptureGameOverTexture(wechatGameOverShareName, msg, score);
        StartCoroutine(OnCaptureComplete(GetShareGameOverFullpath()));
    }

    public void ShareAchievementWechat(string msg)
    {
        m_ShareScreenShotController.CaptureAchievementTexture(wechatNewAchievementShareName, msg);
        StartCoroutine(OnCaptureComplete(GetShareNewAchievementFullpath()));
    }

    IEnumerator OnCaptureComplete(string path)
    {
        // The 0.8 s wait runs on scaled time; the path was fixed when the coroutine started.
        yield return new WaitForSeconds(0.8f);
        HEShareKit.WXShareImage(path, 1);
    }

    public string GetShareIconFullpath()
    {
        return Application.persistentDataPath + "/" + ShareManager.wechatShareIconName;
    }

    public string GetShareLoginFullpath()
    {
        return Application.persistentDataPath + "/" + ShareManager.wechatLoginShareName;
    }

    public string GetShareGameOverFullpath()
    {
        return Application.persistentDataPath + "/" + ShareManager.wechatGameOverShareName;
    }

    public string GetShareNewAchievementFullpath()
    {
        return Application.persistentDataPath + "/" + ShareManager.wechatNewAchievementShareName;
    }

    public string GetGlobalShareFullpath()
    {
        return Application.persistentDataPath + "/" + ShareManager.globalShareName;
    }

    public ShareScreenShotController shareScreenShotController { get { return m_ShareScreenShotController; } set { m_ShareScreenShotController = value; } }
}
