/*
 * Builds a share card by switching UI elements and the MultiImgae stage, then renders m_camera
 * into a PNG under Application.persistentDataPath. Each Capture method sets the UI first and then
 * calls ScreenShot, so the render shows that layout. The attribute also runs this component's
 * Unity callbacks in edit mode.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

[ExecuteInEditMode]
public class ShareScreenShotController : MonoBehaviour
{
    public Camera m_camera;
    public float width = 0;  
    public float height = 0;

    [SerializeField]
    private Text m_Label;
    [SerializeField]
    private Text m_Score;

    [SerializeField]
    private Text m_AchievementTitle;

    [SerializeField]
    private GameObject m_IconImage;

    void Start()
    {
    }

    private void TestScreenShot()
    {
    }

    public void ScreenShot(string file)
    {
        // The rectangle starts at the origin with the configured width and height, and the same
        // size is used for the render target.
        Rect rect = new Rect();
        rect.width = width;
        rect.height = height;
        CaptureCamera(m_camera, rect, Application.persistentDataPath + "/" + file);
    }

    public void CaptureLoginTexture(string file, string msg)
    {
        m_Score.gameObject.SetActive(false);
        m_IconImage.SetActive(true);
        m_Label.gameObject.SetActive(true);
        m_AchievementTitle.gameObject.SetActive(false);
        m_Label.text = msg;
        GetComponent<MultiImgae>().ChangeStage("Normal");
        ScreenShot(file);
    }

    public void CaptureGameOverTexture(string file, string msg, int score)
    {
        m_Score.gameObject.SetActive(true);
        m_IconImage.SetActive(false);
        m_Label.gameObject.SetActive(true);
        m_AchievementTitle.gameObject.SetActive(false);
        m_Label.text = msg;
        // The score is shown with the suffix "分", and the card stage is "Score" followed by the
        // level from GetLevelOfScore.
        m_Score.text = score + "分";
        int stage = GetLevelOfScore(score);
        GetComponent<MultiImgae>().ChangeStage("Score" + stage);
        ScreenShot(file);
    }

    public void CaptureAchievementTexture(string file, string msg)
    {
        m_Score.gameObject.SetActive(false);
        m_IconImage.SetActive(false);
        m_Label.gameObject.SetActive(false);
        m_AchievementTitle.gameObject.SetActive(true);
        m_AchievementTitle.text = "[" + msg + "]";
        GetComponent<MultiImgae>().ChangeStage("Achievement");
        ScreenShot(file);
    }

    /// 获取分享截图对应等级
    private int GetLevelOfScore(int score)
    {
        // For example, 45 falls through to the check at 31 and gives 4, 5 gives 1, and anything
        // from 61 up gives 6.
        if (score >= 61 )
            return 6;
        if (score >= 51 )
            return 5;
        if (score >= 31 )
            return 4;
        if (score >= 16 )
            return 3;
        if (score >= 6 )
            return 2;
        return 1;
    }

    /******* 截图方法 ***********/
    private Texture2D CaptureCamera(Camera camera, Rect rect, string filename)
    {
        Debug.Log(rect);
        RenderTexture renderTexture = new RenderTexture((int)rect.width, (int)rect.height, 0);
        // ReadPixels copies from the active render texture, so the camera renders into this
        // texture and it is made active before reading.
        camera.targetTexture = renderTexture;
        camera.Render();
        RenderTexture.active = renderTexture;
        Texture2D tex = new Texture2D((int)rect.width, (int)rect.height,
            TextureFormat.RGB24, false);
        //截图的大小
        tex.ReadPixels(rect, 0, 0);
        tex.Apply();
        camera.targetTexture = null;
        RenderTexture.active = null;  //重新设置相机的rendertexture为null ，这行很关键
        Destroy(renderTexture);
        byte[] bytes = tex.EncodeToPNG();
        // WriteAllBytes replaces any existing file with the same name.
        File.WriteAllBytes(filename, bytes);
        Debug.Log(string.Format("截屏了一张照片: {0}", filename));
        return tex;
    }
}
