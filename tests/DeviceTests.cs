/*
 * Tests the platform-facing pieces by checking the log the game writes to the console: local
 * notifications, SNS sharing, cloud messages, the falling gacha ball and effect creation. Each
 * test starts a fresh game and then looks for exact call lines in Play.log.
 */
using System.Linq;
using Firebase.Messaging;
using Pririmex;
using UnityEngine;
using Xunit;

public class DeviceTests
{
    /// <summary>
    /// The prefix of every local-notification plugin call in the log, used to filter out other
    /// lines.
    /// </summary>
    const string notification = "[Android] jp.co.pririmex.unityplugin.localnotification.LocalNotification.";

    [Fact]
    public void LocalNotificationCreatesItsChannelCancelsThenAdds()
    {
        Play.Start();
        Assert.Contains(notification + "createChannel(通知用のチャンネル)", Play.log.ToString());
        LocalNotification local = UnityEngine.Object.FindObjectOfType<LocalNotification>();
        // The log is cleared so that only the calls made by the two adds below are compared.
        Play.log.GetStringBuilder().Clear();
        local.addLocalNotification("お店が開きました", 3, 60);
        local.addLocalNotification("なし", 4, 0);
        // Every add first cancels its ID; a delay of 60 then schedules it with the ID last, while
        // a delay of 0 only cancels.
        Assert.Equal(new[] { notification + "cancelLocalNotification(3)", notification + "addLocalNotification(お店が開きました, Game, 60, 3)", notification + "cancelLocalNotification(4)" },
            Play.log.ToString().Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith(notification)));
    }

    [Fact]
    public void PostSNSSharesThroughTheAndroidPlugin()
    {
        Play.Start();
        PostSNS sns = UnityEngine.Object.FindObjectOfType<PostSNS>();
        sns.Share("遊んでいます", "https://example.com");
        sns.ShareWithImage("見て", "https://example.com", "shot.png");
        Assert.Contains("AbstractSender.execShare(遊んでいます, https://example.com)", Play.log.ToString());
        Assert.Contains("AbstractSender.execShareWithImage(見て, https://example.com, shot.png)", Play.log.ToString());
    }

    [Fact]
    public void CloudMessagingLogsTheTokenAndEachMessage()
    {
        Play.Start();
        FirebaseMessaging.Deliver("shop-server", new MessageData { { "sale", "today" } });
        // The token is expected as 32 lowercase hex digits.
        Assert.Matches("OnTokenReceived Registration Token: [0-9a-f]{32}", Play.log.ToString());
        Assert.Contains("OnMessageReceived a new message from: shop-server message: {sale: today}", Play.log.ToString());
    }

    [Fact]
    public void GachaBallSpinsFallsIsDestroyedAndSoundsOnce()
    {
        Play.Start();
        DropGachaObj prefab = GameScene.gachaBallPrefab.GetComponent<DropGachaObj>();
        GameObject ball = UnityEngine.Object.Instantiate(GameScene.gachaBallPrefab, GameObject.Find("Canvas-customer").transform);
        DropGachaObj drop = ball.GetComponent<DropGachaObj>();
        // A new ball starts 20 units below its parent and shows one of the prefab's sprites at
        // full texture width.
        Assert.Equal(-20, ball.transform.localPosition.y);
        Assert.Contains(drop.refImage.sprite.texture, prefab.imageList.Select(s => s.texture));
        Assert.Equal(prefab.imageList[0].texture.width, drop.refImage.sprite.rect.width);
        float angle = ball.transform.GetChild(0).rotation.eulerAngles.z;
        GameScene.Run(0.3f);
        // After 0.3 s the ball has fallen and its child has rotated.
        Assert.InRange(ball.transform.position.y, -639, -21);
        Assert.NotEqual(angle, ball.transform.GetChild(0).rotation.eulerAngles.z);
        GameScene.Run(0.3f);
        // The engine's == null comparison is true for a destroyed object, which shows the ball is
        // gone by 0.6 s.
        Assert.True(ball == null);
        // The drop sound is logged only once for the whole fall.
        Assert.Single(Play.log.ToString().Split('\n'), l => l.Contains("SE plays once gatya_drop"));
    }

    [Fact]
    public void EffectIsMadeAtThePositionUnderTheManagersParent()
    {
        Play.Start();
        effectManager.instance.Create(effectManager.TYPE.GRATS, new Vector3(10, 20, 0));
        GameObject effect = GameObject.Find("Game/GratsEffect");
        // The effect is created under Game at exactly the given position.
        Assert.Equal(new Vector3(10, 20, 0), effect.transform.position);
    }
}
