// The host's part: builds the scene that Unity would load, under an inactive root, sets the fields
// as the inspector would, then activates it. Art is blank placeholders, named.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Because the root stays inactive while Build runs, adding a behaviour calls no Awake or OnEnable;
/// those run only when the root is activated at the end, after every field below is set.
/// </summary>
public static class Scene
{
    static GameObject Make(string name, Transform parent, params Type[] types)
    {
        var gameObject = new GameObject(name, typeof(RectTransform));
        gameObject.transform.SetParent(parent);
        foreach (var type in types)
        {
            gameObject.AddComponent(type);
        }
        return gameObject;
    }

    /// <summary>
    /// T goes first among the types, so GetComponent&lt;T&gt; returns it; for example,
    /// Add&lt;CoverPage&gt;("CoverPage", canvas, typeof(Button)) makes an object with a
    /// RectTransform, a CoverPage and a Button, and returns the CoverPage.
    /// </summary>
    static T Add<T>(string name, Transform parent, params Type[] types) where T : Component
    {
        return Make(name, parent, types.Prepend(typeof(T)).ToArray()).GetComponent<T>();
    }

    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    static Helicopter Heli(Transform parent)
    {
        var helicopter = Add<Helicopter>("Helicopter", parent);
        for (int i = 0; i < 9; i++)
        {
            // Skin0 to Skin8 are made and only Skin0 stays active, so exactly one skin shows at
            // first.
            Make("Skin" + i, helicopter.transform).SetActive(i == 0);
        }
        return helicopter;
    }

    static TextMeshProUGUI Counter(string name, Transform parent)
    {
        var counter = Add<IconValueSet>(name, parent);
        counter.icon = Add<Image>("Icon", counter.transform);
        counter.icon.sprite = Art(name);
        counter.label = Add<TextMeshProUGUI>("Value", counter.transform);
        counter.label.alignment = TextAlignmentOptions.Center;
        counter.offset = -30;
        // The label is returned rather than the counter, so the UI's coin and diamond fields hold
        // the text that numbers are written into.
        return counter.label;
    }

    public static void Build()
    {
        // Reset first clears every object, routine, the clock and input, so a second Build leaves
        // nothing of the old scene findable.
        Engine.Reset();
        var root = Make("Scene", null);
        root.SetActive(false);
        var prefabs = Make("Prefabs", root.transform);
        // Prefabs stays inactive after the root is activated, so the templates and levels under it
        // get no Awake, Start or Update and are not found; a clone made by Instantiate is a root
        // with the template's own activeSelf, which is true here, so clones do run.
        prefabs.SetActive(false);

        Add<Camera>("Main Camera", root.transform);
        var ui = Add<UI>("Canvas", root.transform, typeof(Canvas));
        // This is half of the camera's 1080 by 1920 pixel size, which puts the canvas at the
        // screen centre.
        ui.transform.localPosition = new Vector3(540, 960);
        var canvas = ui.transform;

        var cover = Add<CoverPage>("CoverPage", canvas, typeof(Button));
        cover.button = cover.GetComponent<Button>();

        ui.topBar = (RectTransform)Make("TopBar", canvas).transform;
        // TopBar starts hidden, and its buttons with it; Engine.Click finds only buttons on active
        // objects, so retry and skip stay unclickable even after the bar is shown, until they are
        // activated themselves.
        ui.topBar.gameObject.SetActive(false);
        ui.levelLabel = Add<LevelLabel>("LevelLabel", ui.topBar, typeof(Button));
        ui.levelLabel.label = Add<TextMeshProUGUI>("Label", ui.levelLabel.transform);
        ui.coinLabel = Counter("Coins", ui.topBar);
        ui.diamondLabel = Counter("Diamonds", ui.topBar);
        ui.retryBtn = Add<RetryBtn>("RetryBtn", ui.topBar, typeof(Button));
        ui.retryBtn.gameObject.SetActive(false);
        ui.skipBtn = Add<SkipBtn>("SkipBtn", ui.topBar, typeof(Button));
        ui.skipBtn.gameObject.SetActive(false);
        var skinBtn = Add<Button>("SkinBtn", ui.topBar);

        ui.levelSelectUI = Add<LevelSelectUI>("LevelSelect", canvas);
        ui.levelSelectUI.gameObject.SetActive(false);
        var slot = ui.levelSelectUI.slotTemplate = Add<LevelSelectSlot>("Slot", prefabs.transform, typeof(Button), typeof(Image));
        slot.button = slot.GetComponent<Button>();
        slot.whiteImg = slot.GetComponent<Image>();
        slot.label = Add<TextMeshProUGUI>("Number", slot.transform);
        slot.tutorIDLabel = Add<TextMeshProUGUI>("TutorID", slot.transform);
        slot.img = Add<RawImage>("Thumb", slot.transform);

        var page = ui.skinPage = Add<HeliSkinPage>("SkinPage", canvas);
        page.gameObject.SetActive(false);
        // This is the only listener added in this file: clicking SkinBtn shows the skin page.
        skinBtn.onClick.AddListener(() => page.gameObject.SetActive(true));
        page.skinGrid = Add<GridLayoutGroup>("Grid", page.transform);
        var item = page.skinItemTemplate = Add<SkinItem>("SkinItem", page.skinGrid.transform, typeof(Button));
        item.button = item.GetComponent<Button>();
        item.lockImg = Make("Lock", item.transform);
        item.selectedFrame = Make("Selected", item.transform);
        item.selectedFrame.SetActive(false);
        item.highlightFrame = Make("Highlighted", item.transform);
        item.highlightFrame.SetActive(false);
        // Button.image returns this Image, whose sprite is set next; CustomDisableBtn holds the
        // alternate sprite, and the coin icon gets a CustomDisableImg in the same way.
        page.purchaseBtn = Add<Button>("PurchaseBtn", page.transform, typeof(Image), typeof(CustomDisableBtn));
        page.purchaseBtn.image.sprite = Art("purchase");
        page.purchaseBtn.GetComponent<CustomDisableBtn>().disableSprite = Art("purchase_disabled");
        var coinIcon = Add<Image>("CoinIcon", page.purchaseBtn.transform, typeof(CustomDisableImg));
        coinIcon.sprite = Art("coin");
        coinIcon.GetComponent<CustomDisableImg>().disableSprite = Art("coin_disabled");
        page.purchaseLabel = Add<TextMeshProUGUI>("Cost", page.purchaseBtn.transform);
        page.freeBtn = Add<Button>("FreeBtn", page.transform, typeof(Animator));
        page.timerBtn = Make("TimerBtn", page.transform);
        page.timerLabel = Add<TextMeshProUGUI>("Timer", page.timerBtn.transform);

        var unlock = ui.unlockPage = Add<UnlockPage>("UnlockPage", canvas, typeof(Button));
        unlock.gameObject.SetActive(false);
        unlock.button = unlock.GetComponent<Button>();
        unlock.skinImg = Add<Image>("Skin", unlock.transform);
        unlock.heliSkinSprites = Enumerable.Range(0, 9).Select(i => Art("heli" + i)).ToArray();

        var finger = Add<FingerUI>("Finger", canvas);
        Add<Image>("FingerImg", finger.transform).sprite = Art("finger");

        var sign = Add<HelpMeSign>("HelpMeSign", canvas);
        sign.transform.localPosition = new Vector3(100, 200);
        sign.childs = Enumerable.Range(0, 4).Select(i => Make("Arrow" + i, sign.transform)).ToArray();
        Add<Animator>("SignAnim", sign.transform);
        // SetDir runs now, before the sign's Awake, which waits until the root is activated.
        sign.SetDir(1, 1);

        var levelManager = Add<LevelManager>("LevelManager", root.transform);
        // Three levels with tutorIDs 1, 2 and 2 are named Level1 to Level3 from the zero-based
        // index; each has its own helicopter, and all sit under Prefabs.
        levelManager.levels = new[] { 1, 2, 2 }.Select((tutorID, i) =>
        {
            var level = Add<Level>("Level" + (i + 1), prefabs.transform);
            level.tutorID = tutorID;
            level.helicopter = Heli(level.transform);
            return level;
        }).ToArray();
        levelManager.levels[0].thumb = new Texture2D { name = "thumb1" };

        var showPiece = Add<ShowPiece>("ShowPiece", root.transform);
        showPiece.helicopter = Heli(showPiece.transform);
        Add<Paint>("Paint", root.transform);
        Add<ScreenCapture>("ScreenCapture", root.transform);
        Add<StartManager>("Start", root.transform);
        // Enabling walks the tree depth first in creation order, giving each behaviour Awake and
        // then OnEnable before moving to the next: first the canvas tree, then LevelManager,
        // ShowPiece, Paint, ScreenCapture and Start.
        root.SetActive(true);
    }
}
