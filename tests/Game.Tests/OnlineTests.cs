/*
 * Runs the game against a local promotion server and checks what the game does with the server's
 * answers. A static field starts one shared server on a free loopback port. Each test passes a
 * server address to the game through HOTPOT_SERVER, reseeds the random state and restarts the
 * scene. The tests cover the promotion popup and its one-time reward, the ad settings the server
 * sends, and the defaults that stay when the server is absent, answers the wrong path or names an
 * image it does not serve.
 */
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OnlineTests : SceneTest
{
    /// <summary>
    /// The line the game prints when it opens the developer page instead of offering a promotion.
    /// Finding it in Printed shows that no promotion was offered.
    /// </summary>
    private const string DeveloperPage = "[OpenURL] https://play.google.com/store/apps/developer?id=Example+Studio";
    /// <summary>
    /// A static initializer, so the server starts once and every test that uses s_Port talks to the
    /// same server.
    /// </summary>
    private static readonly int s_Port = StartServer();

    private static int FreePort()
    {
        // Binding to port 0 lets the system pick a free port. Reading the port back and stopping
        // the probe leaves that port for the server to bind.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    private static int StartServer()
    {
        int port = FreePort();
        // The tests that use this port expect the server to answer both the promotion and the ad
        // settings.
        PromoServer.Start(port);
        return port;
    }

    /// <summary>A server that answers the promotion with an image that it does not serve, and nothing else.</summary>
    private static string StartServerWithoutImage()
    {
        int port = FreePort();
        // The JSON maps a request path to its answer. Only the promotion path is answered, and its
        // image lies on a host the server does not serve, so the game must drop the promotion.
        PromoServer.Start(port, "{\"/promotion.php\": {\"LinkUrl\": \"https://x.example/app\", \"ImageUrl\": \"https://promo.example/none.png\", \"bundleId\": \"com.example.other\"}}");
        return "http://127.0.0.1:" + port;
    }

    private void StartWith(string server)
    {
        // A null address clears the variable, so the game starts with no server at all.
        Environment.SetEnvironmentVariable("HOTPOT_SERVER", server);
        // Before the scene is built, as it draws numbers too: a round scoring over 8 would stop at the rating prompt.
        UnityEngine.Random.InitState(7);
        Restart();
        // One second gives the game time to fetch from the server before the test asserts
        // anything.
        Host.Wait(1);
    }

    private static bool PromotionShown
    {
        // Searches the text dump of the scene from Host.Look for the popup name exactly as it is
        // spelled there.
        get { return Host.Look().Contains("popups: PromotoPopup"); }
    }

    [Fact]
    public void ThePromotionIsOfferedOnceAndPays188Gold()
    {
        StartWith("http://127.0.0.1:" + s_Port);
        // The red point appears only when a promotion is waiting to be used.
        Assert.NotNull(GameObject.Find("RedPoint"));

        Click("btnHE");
        Host.Wait(1);
        Assert.True(PromotionShown);
        // Checks that the downloaded image is on the ad button and is 64 pixels wide. The next
        // line checks that the image was saved as a PNG in the save folder, leaving out the share
        // picture.
        Assert.Equal(64, GameObject.Find("BtnAdForPromotion").GetComponent<Button>().image.sprite.texture.width);
        Assert.Contains(System.IO.Directory.GetFiles(m_SaveDir, "*.png"), f => !f.EndsWith("_to_share.png"));
        // Escape closes the popup without using the promotion, and so does the close button after
        // it. Neither pays anything, which the later gold check of 188 from a fresh save of 0
        // depends on.
        Assert.True(Host.Key("Escape"));
        Host.Wait(1);
        Assert.False(PromotionShown);
        Click("btnHE");
        Host.Wait(1);
        Click("BtnPromotionClose");
        Host.Wait(1);
        Assert.False(PromotionShown);

        Click("btnHE");
        Host.Wait(1);
        Click("BtnAdForPromotion");
        Host.Wait(1);
        Assert.False(PromotionShown);
        Assert.Null(GameObject.Find("RedPoint"));
        Assert.Equal(188, Data.gold);
        Assert.True(Data.IsUsedPromotion("com.example.other"));
        // Using the promotion opens the promoted app's store page, and the developer page is not
        // opened.
        Assert.Contains("[OpenApp] https://play.google.com/store/apps/details?id=com.example.other", Printed);
        Assert.DoesNotContain(DeveloperPage, Printed);

        // Restarting on the same save must remember that the promotion was used: no red point, no
        // popup, the developer page opens instead, and the gold stays the same.
        StartWith("http://127.0.0.1:" + s_Port);
        Assert.Null(GameObject.Find("RedPoint"));
        Click("btnHE");
        Host.Wait(1);
        Assert.False(PromotionShown);
        Assert.Contains(DeveloperPage, Printed);
        Assert.Equal(188, Data.gold);
    }

    [Fact]
    public void TheServedAdSettingsShowAnInterstitialAtGameOver()
    {
        StartWith("http://127.0.0.1:" + s_Port);
        // The served values replace the defaults. The defaults are 1, {10, 30} and {30, 50}, as
        // the test without a server checks.
        Assert.Equal(0, Data.adsData.showInterstitialDuration);
        Assert.Equal(new[] { 0, 10 }, Data.adsData.interstitialConditions);
        Assert.Equal(new[] { 100, 100 }, Data.adsData.interstitialAppearProbaility);

        // Moves the first play time an hour back, so the ad check does not depend on how recently
        // the save was made.
        LocalDataManager.Instance.SetFirstPlayTime(DateTime.Now.AddHours(-1).Ticks);
        PlayUntilGameOver("btnStart");
        Assert.Contains("[AdMob] interstitial shown", Printed);
        // The shown ad is closed, which loads the next one: the next round has its ad too.
        PlayUntilGameOver("btnReplay");
        // Split returns one more piece than there are matches, so subtracting one counts the
        // interstitials. A count of 2 means both rounds showed one.
        Assert.Equal(2, Printed.Split("[AdMob] interstitial shown").Length - 1);
    }

    [Fact]
    public void WithoutAnAnsweringServerThereIsNoPromotionAndTheDefaultsStay()
    {
        // Three ways the server can fail: no address at all, a path the server does not answer,
        // and a promotion whose image cannot be fetched. Each one must leave the default settings
        // in place.
        foreach (string server in new[] { null, "http://127.0.0.1:" + s_Port + "/missing", StartServerWithoutImage() })
        {
            StartWith(server);
            Assert.Null(GameObject.Find("RedPoint"));
            Assert.Equal(1, Data.adsData.showInterstitialDuration);
            Assert.Equal(new[] { 10, 30 }, Data.adsData.interstitialConditions);
            Assert.Equal(new[] { 30, 50 }, Data.adsData.interstitialAppearProbaility);

            Click("btnHE");
            Host.Wait(1);
            Assert.False(PromotionShown);
            Assert.Contains(DeveloperPage, Printed);
            Assert.DoesNotContain(System.IO.Directory.GetFiles(m_SaveDir, "*.png"), f => !f.EndsWith("_to_share.png"));
        }
        PlayUntilGameOver("btnStart");
        // With the default settings, the first round ends with no interstitial at all.
        Assert.DoesNotContain("interstitial", Printed);
    }

    private void PlayUntilGameOver(string startButton)
    {
        Click(startButton);
        Host.Wait(1);
        // Each pass confirms any popup with btnOk, whose result is not asserted, taps to drop the
        // sticks, then waits. The 40-pass limit lets a stuck round fail at the assert below
        // instead of hanging.
        for (int i = 0; i < 40 && Director.curUIType != UIDirector.UIType.GameOverUI; i++)
        {
            Host.Click("btnOk");
            Host.Wait(1);
            Host.Tap();
            Host.Wait(2);
        }
        Assert.Equal(UIDirector.UIType.GameOverUI, Director.curUIType);
    }
}
