using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

public class HEADPromotion : HESingleton<HEADPromotion>
{

    private Action<string, string, string, Texture2D> m_Delegate;


    /// <summary>
    /// 获取跳转的信息
    /// </summary>
    public void GetAppConfig(Action<string , string , string, Texture2D> callback)
    {
        m_Delegate = callback;
        StartCoroutine(LoadRemoteConfig());
    }

    /// <summary>
    /// 从远端读取RemoteConfig配置文件
    /// </summary>
    IEnumerator LoadRemoteConfig()
    {
        // 读取RemoteConfig
        string lan = "en-US";
        if (HEPlatform.CurrentDeviceLanguage() == SystemLanguage.ChineseSimplified || HEPlatform.CurrentDeviceLanguage() == SystemLanguage.Chinese)
            lan = "zh-CN";
        else if (HEPlatform.CurrentDeviceLanguage() == SystemLanguage.ChineseTraditional)
            lan = "zh-TW";
        string platform = "ios";
#if UNITY_EDITOR
        platform = "android";
#elif UNITY_ANDROID
          platform = "android";
#endif
        WWW wwwRemote = new WWW("https://promo.example/promotion.php?bundleId=com.example.Alien_" + lan + "&platform=" + platform);
        yield return wwwRemote;
        // 超时判断
        if (!wwwRemote.isDone)
        {
            Debug.Log("LoadRemoteConfig--->download failed");
            m_Delegate("failed", null, null, null);
            yield break;
        }

        if (wwwRemote.text.Trim().Length > 0)
        {
            //拉平台的json数据并解析
            Dictionary<string, object> config = HEJson.Decode(wwwRemote.text) as Dictionary<string, object>;
            string linkUrl = config["LinkUrl"] as string;
            string imageUrl = config["ImageUrl"] as string;
            string bundleId = config["bundleId"] as string;

            //处理图片的名称
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(imageUrl));
            string fileMD5 = string.Empty;
            for (int i = 0; i < hash.Length; i++)
            {
                fileMD5 += Convert.ToString(hash[i], 16);
            }
            string filePath = System.IO.Path.Combine(Application.persistentDataPath, fileMD5 + ".png");
            Debug.Log("LoadRemoteConfig--->filePath is" + filePath);


            Debug.Log("LoadRemoteConfig--->linkUrl is " + linkUrl + " imageUrl is " + imageUrl + " bundleId is " + bundleId);
      
        // 本地cache读取
        if (System.IO.File.Exists(filePath))
        {
            Debug.Log("LoadRemoteConfig--->System.IO.File.Exists ");
            byte[] fileData = System.IO.File.ReadAllBytes(filePath);
            Texture2D texture2D = new Texture2D(0, 0);
            texture2D.LoadImage(fileData);
            m_Delegate("success", bundleId, linkUrl, texture2D);
        }
        else
        {
            StartCoroutine(LoadRemoteImage(imageUrl, bundleId, linkUrl, filePath));
        }
        }
        else
        {
            m_Delegate("failed", null, null, null);
        }
    }



    /// <summary>
    /// 取图
    /// </summary>
    IEnumerator LoadRemoteImage(string imageUrl,string bundleId, string linkUrl, string filePath)
    { 
        Debug.Log("LoadRemoteImage--->begin download");
        WWW wwwImage = new WWW(imageUrl);
        // 超时判断
        yield return wwwImage;
           if (!wwwImage.isDone || !string.IsNullOrEmpty(wwwImage.error)){

               Debug.Log("LoadRemoteImage--->download failed");
               m_Delegate("failed", null, null, null);
               yield break;
           }

           Texture2D texture = wwwImage.texture;
           byte[] pngData = texture.EncodeToPNG();
           System.IO.File.WriteAllBytes(filePath, pngData);

           m_Delegate("success", bundleId, linkUrl, texture);
    }

}
