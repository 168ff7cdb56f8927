/*
 * Tests drive the example's menu and level scenes through Host and Engine and check saved ints,
 * scene names and positions after a set number of frames. The engine, input, saved data and game
 * flags are static, so each test first rebuilds its scene from an emptied object list and cleared
 * PlayerPrefs with Open or OpenLevel. Keys reach the game only in the frame after Do, because each
 * frame clears them at its end.
 */
using System;
using System.IO;
using GoogleMobileAds.Android;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in holds shared state, so all tests stay in this one class and run one by one.
public class GameTests
{
    /// <summary>Builds a scene as the example does, from nothing kept and no saved data; no frame
    /// has run in it yet.</summary>
    static void Open(string scene)
    {
        Scenes.Register();
        // This also drops objects kept across loads, so a track or banner left by an earlier test
        // cannot be counted again.
        Engine.scene.Clear();
        PlayerPrefs.DeleteAll();
        Time.deltaTime = .05f;
        SceneManager.LoadScene(scene);
        // This frame only builds the scene, at its end; the new behaviours start on the next
        // frame.
        Engine.Frame();
    }

    /// <summary>Opens level 1 from the menu, as a tap on its button does; no frame has run in it.</summary>
    static void OpenLevel()
    {
        Open("menu");
        Host.Do("level 1");
        // This frame starts and updates the menu, then builds level1 at its end.
        Engine.Frame();
    }

    static Vector3 At(string name) => GameObject.Find(name).transform.position;
    static Menu TheMenu() => GameObject.Find("Menu").GetComponent<Menu>();

    [Fact]
    public void MenuSumsStarsAndMakesOneTrackAndOneBanner()
    {
        Open("menu");
        // No menu behaviour has started yet, so their first frame already sees these records; the
        // expected sum, 2, leaves the Level3 record of 5 out.
        PlayerPrefs.SetInt("Level1 record", 1);
        PlayerPrefs.SetInt("Level2 record", 1);
        PlayerPrefs.SetInt("Level3 record", 5);
        Host.Run();
        Assert.Equal("2", TheMenu().starSumText.text);
        // Tracks and banners are prefabs outside the scene, so one found object means one copy;
        // after a level and back there must still be only one.
        Assert.Single(GameObject.FindGameObjectsWithTag("Music"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Banner"));
        Host.Do("level 1");
        Host.Run();
        SceneManager.LoadScene("menu");
        Host.Run();
        Assert.Single(GameObject.FindGameObjectsWithTag("Music"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Banner"));
    }

    [Fact]
    public void LockOpensOnlyButtonsWithEnoughStars()
    {
        Open("menu");
        Host.Run();
        Assert.True(GameObject.Find("Level1").GetComponent<Button>().interactable);
        Assert.NotNull(GameObject.Find("Level1/Unlocked"));
        Assert.Null(GameObject.Find("Level1/Locked"));
        // Level2 needs 1 star and there are none, so "level 2" is refused and the menu stays.
        Assert.False(GameObject.Find("Level2").GetComponent<Button>().interactable);
        Assert.NotNull(GameObject.Find("Level2/Locked"));
        Assert.Null(GameObject.Find("Level2/Unlocked"));
        Host.Do("level 2");
        Host.Run();
        Assert.Equal("menu", SceneManager.current);
    }

    [Fact]
    public void TogglesSwitchAndSaveMusicAndSound()
    {
        Open("menu");
        Host.Run();
        Host.Do("music");
        Host.Run();
        Assert.Null(GameObject.FindGameObjectWithTag("Music"));
        // Turning music off saves 1, and turning it back on saves 0.
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.False(TheMenu().music.isOn);
        Host.Do("music");
        Host.Run();
        Assert.NotNull(GameObject.FindGameObjectWithTag("Music"));
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Host.Do("sound");
        Host.Run();
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.False(TheMenu().sound.isOn);
    }

    [Fact]
    public void DeleteClearsProgressAndCountsAfresh()
    {
        Open("menu");
        PlayerPrefs.SetInt("Level1 record", 1);
        PlayerPrefs.SetInt("Sound", 1);
        Host.Run();
        Assert.Equal("1", TheMenu().starSumText.text);
        Host.Do("delete");
        Host.Run();
        Assert.Equal("0", TheMenu().starSumText.text);
        // Delete also wipes the Sound setting, and Level2 locks again at 0 stars.
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.False(GameObject.Find("Level2").GetComponent<Button>().interactable);
    }

    [Fact]
    public void LinksOpenAndExitQuits()
    {
        Open("menu");
        Host.Run();
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        Host.Do("gp");
        Host.Do("share");
        Host.Do("exit");
        Console.SetOut(console);
        Assert.Contains("Opening https://developer.example/\n", output.ToString());
        Assert.Contains("Opening https://www.facebook.com/dialog/share?", output.ToString());
        Assert.True(Application.quit);
        // quit is static, so it is reset; otherwise later code would start with the app already
        // quit.
        Application.quit = false;
    }

    [Fact]
    public void LoadLevelSavesItsNumberAndBuildsItsScene()
    {
        Open("menu");
        Host.Run();
        Host.Do("level 1");
        // One frame is enough, since a requested scene is built at the end of the same frame.
        Host.Run(1);
        Assert.Equal(1, PlayerPrefs.GetInt("Level Number"));
        Assert.Equal("level1", SceneManager.current);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Player"));
    }

    [Fact]
    public void BannerIsRequestedAtTheBottom()
    {
        // shown is static, so it is reset so that a banner from an earlier test cannot pass.
        BannerView.shown = null;
        Open("menu");
        Host.Run();
        Assert.Equal("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX", BannerView.shown.adUnitId);
        Assert.Same(AdSize.Banner, BannerView.shown.size);
        Assert.Equal(AdPosition.Bottom, BannerView.shown.position);
    }

    [Fact]
    public void BackgroundScrollsDownAndWraps()
    {
        Open("menu");
        // After one frame tile 1 stands at y 19.25 with x back at 0, while tile 2 drops 0.1, from
        // 19.3 to 19.2.
        GameObject.Find("Tile 1").transform.position = new Vector3(3, -19.25f, 0);
        Host.Run(1);
        Assert.Equal(0, At("Tile 1").x);
        Assert.Equal(19.25f, At("Tile 1").y, 4);
        Assert.Equal(19.2f, At("Tile 2").y, 4);
    }

    [Fact]
    public void PiecesStepOnTheirGridsOnly()
    {
        OpenLevel();
        Host.Run();
        Host.Do("left");
        // Both keys land in the same frame, and no cell of any piece's row lies left of or above
        // it, so nothing moves.
        Host.Do("up");
        Host.Run();
        Assert.Equal(new Vector2(0, 0), (Vector2)At("Red"));
        Assert.Equal(new Vector2(8, 0), (Vector2)At("Blue"));
        Assert.Equal(new Vector2(0, -4), (Vector2)At("Purple"));
        Host.Do("right");
        // One frame moves each piece 2 to the right along its own row: red 0 to 2, blue 8 to 10,
        // purple 0 to 2 at y -4.
        Host.Run(1);
        Assert.Equal(new Vector2(2, 0), (Vector2)At("Red"));
        Assert.Equal(new Vector2(10, 0), (Vector2)At("Blue"));
        Assert.Equal(new Vector2(2, -4), (Vector2)At("Purple"));
    }

    [Fact]
    public void LiveWallSlidesAwayOntoAFreePoint()
    {
        OpenLevel();
        Host.Run();
        Host.Do("right");
        Host.Run(3);
        // The wall has free Points above and below it, and either one passes.
        Assert.Contains((Vector2)At("Live wall"), new[] { new Vector2(4, 2), new Vector2(4, -2) });
    }

    [Fact]
    public void LinkFollowsTurnsStretchesAndWinsWhenClear()
    {
        OpenLevel();
        Host.Run();
        var link = GameObject.Find("Link").transform;
        Assert.Equal(new Vector2(4, 0), (Vector2)link.position);
        // Red at (0,0) and blue at (8,0) give middle (4,0) and length 8; red at (0,6) gives middle
        // (4,3) and length √(8² + 6²) = 10, with the link's x axis pointing down and right, toward
        // blue.
        Assert.Equal(8, link.localScale.x);
        GameObject.Find("Red").transform.position = new Vector3(0, 6, 0);
        Host.Run(1);
        Assert.Equal(new Vector2(4, 3), (Vector2)link.position);
        Assert.Equal(10, link.localScale.x, 4);
        Vector3 along = link.rotation * new Vector3(1, 0, 0);
        Assert.True(along.x > 0 && along.y < 0);
        // Afresh: a move right lets the wall slide off the link, which wins level 1 with a
        // one-star record and goes back to the menu.
        OpenLevel();
        Host.Run();
        Host.Do("right");
        Host.Run();
        Assert.Equal(1, PlayerPrefs.GetInt("Level1 record"));
        Assert.Equal("menu", SceneManager.current);
        Assert.Equal("1", TheMenu().starSumText.text);
    }

    [Fact]
    public void MouseStaysInBoundsAndWatchesThePlayerUnderTheCamera()
    {
        OpenLevel();
        Host.Run();
        GameObject.Find("Red").transform.position = new Vector3(0, 6, 0);
        Time.deltaTime = 1;
        bool watched = false;
        for (int frame = 0; frame < 300; frame++)
        {
            Engine.Frame();
            var mouse = GameObject.Find("Mouse").transform;
            Assert.InRange(mouse.position.x, -10, 10);
            Assert.InRange(mouse.position.y, -20, 20);
            Vector3 look = mouse.rotation * new Vector3(0, 0, 1), toRed = At("Red") - mouse.position;
            // Look is a unit vector, so this ratio is the sine of the angle between the look and
            // the line to Red; it counts looks within about 0.06 degrees of that line.
            watched |= Vector3.Cross(look, toRed).magnitude < 1e-3f * toRed.magnitude;
        }
        Assert.True(watched);
        // The camera stands over red at (0,6) and keeps z at -10.
        Assert.Equal((0f, 6f, -10f), (At("Camera").x, At("Camera").y, At("Camera").z));
    }

    [Fact]
    public void FollowerKeepsOnItsPiece()
    {
        OpenLevel();
        Host.Run();
        Host.Do("right");
        Host.Run(2);
        // Two frames after the move, the follower stands on red at (2,0).
        Assert.Equal(new Vector2(2, 0), (Vector2)At("Follower"));
    }

    class JavaPurchase
    {
        /// <summary>
        /// Starting at -1 shows whether recordResolution was called; the wrapper finds these
        /// methods by their exact names.
        /// </summary>
        public int resolution = -1;
        public string getProductId() => "coins";
        public void recordResolution(int value) => resolution = value;
    }

    [Fact]
    public void PurchaseForwardsToTheJavaObject()
    {
        var java = new JavaPurchase();
        var purchase = new CustomInAppPurchase(new AndroidJavaObject(java));
        Assert.Equal("coins", purchase.ProductId);
        // The enum has no members, so the value is cast from an int.
        purchase.RecordResolution((PurchaseResolutionType)2);
        Assert.Equal(2, java.resolution);
    }

    [Fact]
    public void LiveWallTakesTheOnlyFreeWayOrStays()
    {
        // Repeated so that one lucky choice cannot pass: with the Point at y -2 gone, the wall
        // must take (4,2) every time.
        for (int time = 0; time < 6; time++)
        {
            OpenLevel();
            // Points were made at y -2, 0 and 2 in that order, so index 0 is the one at y -2.
            UnityEngine.Object.Destroy(GameObject.FindGameObjectsWithTag("Point")[0]);
            Host.Run();
            Host.Do("right");
            Host.Run(3);
            Assert.Equal(new Vector2(4, 2), (Vector2)At("Live wall"));
        }
        OpenLevel();
        // Index 2 is destroyed before index 0 so that index 0 still names the Point at y -2; with
        // no free Point the wall stays and the level is not won.
        UnityEngine.Object.Destroy(GameObject.FindGameObjectsWithTag("Point")[2]);
        UnityEngine.Object.Destroy(GameObject.FindGameObjectsWithTag("Point")[0]);
        Host.Run();
        Host.Do("right");
        Host.Run();
        Assert.Equal(new Vector2(4, 0), (Vector2)At("Live wall"));
        Assert.Equal("level1", SceneManager.current);
    }

    [Fact]
    public void PieceIsBlockedByAnotherPieceAndByTheWall()
    {
        OpenLevel();
        UnityEngine.Object.Destroy(GameObject.FindGameObjectsWithTag("Point")[2]);
        UnityEngine.Object.Destroy(GameObject.FindGameObjectsWithTag("Point")[0]);
        Host.Run();
        var purple = GameObject.Find("Purple").transform;
        // Purple is put on red's next cell, (2,0), so red's move right is blocked.
        purple.position = new Vector3(2, 0, 0);
        Host.Run();
        Host.Do("right");
        Host.Run();
        Assert.Equal(new Vector2(0, 0), (Vector2)At("Red"));
        purple.position = new Vector3(0, -8, 0);
        Host.Run();
        Host.Do("right");
        Host.Run();
        Host.Do("right");
        Host.Run();
        // With purple moved off to (0,-8), red steps to (2,0), and its next step is blocked by the
        // wall, still at (4,0).
        Assert.Equal(new Vector2(2, 0), (Vector2)At("Red"));
    }

    [Fact]
    public void LinkClearedBeforeAnyMoveDoesNotWin()
    {
        OpenLevel();
        Host.Run();
        // The link clears without any piece having moved, which must not count as a win.
        GameObject.Find("Live wall").transform.position = new Vector3(4, 2, 0);
        Host.Run();
        Assert.Equal("level1", SceneManager.current);
        Assert.Equal(0, PlayerPrefs.GetInt("Level1 record"));
    }

    [Fact]
    public void WinKeepsAHigherRecord()
    {
        OpenLevel();
        PlayerPrefs.SetInt("Level1 record", 3);
        Host.Run();
        Host.Do("right");
        Host.Run();
        Assert.Equal("menu", SceneManager.current);
        // A win writes 1 only over a lower record, so the 3 stays.
        Assert.Equal(3, PlayerPrefs.GetInt("Level1 record"));
    }
}
