// Scene 1's shop as the scene file holds it: the items (consumables, power-ups with their levels,
// real-money coin and clover packs, characters), the shop screen with its tabs and generated lists,
// the balance panel, the not-enough-currency dialogs, the lives and the lives dialog, and the
// character carousel beside the mission details.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static partial class Scenes
{
    public static ConsumableShopItem lifeItem;
    public static UpgradeableShopItem[] powerups;
    public static ConsumableShopItem[] coinPacks;
    public static ConsumableShopItem[] cloverPacks;
    public static UIDialog coinsDialog;
    public static UIDialog cloverDialog;
    public static UIDialog livesDialog;

    static partial void Shop()
    {
        Transform items = Make("Shop Items").transform;
        livesDialog = UiDialog<UIDialog>("LifesDialog", "LifesDialog");
        UIDialog shieldDialog = UiDialog<UIDialog>("ShieldDialog", "ShieldDialog");
        CurrencyPackManager coins = Make<CurrencyPackManager>("Coin Packs", items);
        CurrencyPackManager clovers = Make<CurrencyPackManager>("Clover Packs", items);
        coinsDialog = UiDialog<UIDialog>("CoinsDialog", "CoinsDialog");
        cloverDialog = UiDialog<UIDialog>("CloverDialog", "CloverDialog");

        // The keepers of clovers, boosts and multipliers are the dangers' objects; the shop adds the
        // boosts' and multipliers' prices. Clovers are only sold in packs: their row shows the count.
        cloverKeeper.money = cloverKeeper.gameObject.AddComponent<Currency>();
        Priced(boostItem, 300, coinsDialog, coins);
        Priced(multiplierItem, 500, coinsDialog, coins);
        lifeItem = Item<ConsumableShopItem>("Lives", "Life", items);
        lifeItem.itemToUse = lifeItem.gameObject.AddComponent<LifeGetBuff>();
        lifeItem.useOnPurchase = true;
        CloverCurrency lifePrice = lifeItem.gameObject.AddComponent<CloverCurrency>();
        lifePrice.price = 1;
        lifePrice.cloverItem = cloverKeeper;
        lifePrice.offerIfNeedMore = true;
        lifePrice.notEnoughDialog = cloverDialog;
        lifePrice.currencyPacks = clovers;
        lifeItem.money = lifePrice;

        powerups = new[]
        {
            Powerup<MagnetBuff>("Magnet", "Magnet Buff", items, coins),
            Powerup<MultiplierDistanceBuff>("2x Distance", "2x Distance Buff", items, coins),
            Powerup<MultiplierCoinsBuff>("2x Coins", "2x Coins Buff", items, coins),
            Powerup<ShieldBuff>("Shield", "Shield Buff", items, coins)
        };

        coinPacks = new ConsumableShopItem[] { Pack<CoinsShopItem>("Coins Small", 1000, 0.99f, items), Pack<CoinsShopItem>("Coins Medium", 5000, 3.99f, items), Pack<CoinsShopItem>("Coins Large", 15000, 9.99f, items) };
        cloverPacks = new ConsumableShopItem[] { Pack<CloverShopItem>("Clovers Small", 5, 0.99f, items), Pack<CloverShopItem>("Clovers Large", 20, 2.99f, items) };
        foreach (CloverShopItem pack in cloverPacks)
        {
            pack.clover = cloverKeeper;
        }
        coins.items = coinPacks;
        clovers.items = cloverPacks;
        OfferDialog(coinsDialog, "Not enough coins", coinPacks);
        OfferDialog(cloverDialog, "Not enough clovers", cloverPacks);
        foreach (GameOverScreen gameOver in UnityEngine.Object.FindObjectsOfType<GameOverScreen>())
        {
            gameOver.shopPacks.AddRange(cloverPacks);
        }
        ShopScreen();
        Balance();
        Lives();
        TopBar(shieldDialog);
        Characters(items, coins);
        ShopTasks(missionManager.missions[4].GetComponentInChildren<TaskManager>().tasks);
    }

    static T Item<T>(string name, string itemName, Transform parent) where T : ShopItemBase
    {
        T item = Make<T>(name, parent);
        item.itemName = itemName;
        item.purchaseSound = SoundClip(name + " Sound", item.transform);
        return item;
    }

    static IngameCurrency Priced(ShopItemBase item, int price, UIDialog dialog, CurrencyPackManager packs)
    {
        IngameCurrency money = item.gameObject.AddComponent<IngameCurrency>();
        money.price = price;
        money.offerIfNeedMore = true;
        money.notEnoughDialog = dialog;
        money.currencyPacks = packs;
        item.money = money;
        return money;
    }

    // A power-up: its levels bought with coins for the buff the pickups apply (the dangers' one when
    // the scene has it).
    static UpgradeableShopItem Powerup<T>(string name, string buffName, Transform parent, CurrencyPackManager packs) where T : Buff
    {
        GameObject found = GameObject.Find(buffName);
        T buff = found ? found.GetComponent<T>() : null;
        UpgradeableShopItem item = Make<UpgradeableShopItem>(name, parent);
        item.itemName = name;
        item.purchaseSound = SoundClip(name + " Sound", item.transform);
        item.itemToUse = buff ? buff : item.gameObject.AddComponent<T>();
        Priced(item, item.levels[0].cost, coinsDialog, packs);
        return item;
    }

    static T Pack<T>(string name, int amount, float price, Transform parent) where T : ConsumableShopItem
    {
        T pack = Item<T>(name, name, parent);
        pack.amount = amount;
        RealCurrency money = pack.gameObject.AddComponent<RealCurrency>();
        money.price = price;
        money.SKU = "android.test.purchased";
        pack.money = money;
        return pack;
    }

    // The dialog a shortfall opens: a quick-buy button a pack, closed when a pack is paid.
    static void OfferDialog(UIDialog dialog, string title, ConsumableShopItem[] packs)
    {
        Text(dialog.name + "Title", dialog, 0f, 200f, title);
        dialog.close = Button(dialog.name + "Close", dialog, 180f, 250f);
        for (int i = 0; i < packs.Length; i++)
        {
            QuickBuy("Offer " + packs[i].name, dialog, packs[i], -100f * i);
        }
    }

    static ShieldPurchase QuickBuy(string name, UIDialog dialog, ConsumableShopItem item, float y)
    {
        ShieldPurchase buy = Button(name, dialog, 0f, y).gameObject.AddComponent<ShieldPurchase>();
        buy.button = buy.GetComponent<UIButton>();
        buy.cost = Text(name + " Price", buy, 120f, 0f);
        buy.item = item;
        buy.dialog = dialog;
        return buy;
    }

    // The shop: tab 0 consumables and power-ups, tab 1 the real-money packs, each a list that the
    // editor's Generate filled from its categories.
    static void ShopScreen()
    {
        NewShopScreen shop = UiScreen<NewShopScreen>("Shop", "Shop");
        shop.back = Button("ShopBack", shop, -180f, 350f);
        TabController tabs = shop.gameObject.AddComponent<TabController>();
        shop.tabs = tabs;
        tabs.tabButtons = new[] { Button("TabItems", shop, -100f, 280f), Button("TabCoins", shop, 100f, 280f) };
        tabs.tabStates = tabs.tabButtons.Select(b => Indicator(b.name + "State", b, "off", "on")).ToArray();
        tabs.tabs = Element<UIIndicator>("ShopTabs", shop, 0f, 0f);
        UIText label = Make<UIText>("Category");
        Engine.MakePrefab(label.gameObject);
        ShopItemButton row = RowPrefab();
        tabs.tabs.states = new UIElement[]
        {
            ShopList("ItemsPage", tabs.tabs, label, row, Category("Consumables", boostItem, multiplierItem, lifeItem), Category("Power-ups", powerups)),
            ShopList("CoinsPage", tabs.tabs, label, row, Category("Coins", coinPacks), Category("Clovers", new ShopItemBase[] { cloverKeeper }.Concat(cloverPacks).ToArray()))
        };
    }

    static ShopTab.ShopCategory Category(string name, params ShopItemBase[] items)
    {
        return new ShopTab.ShopCategory { name = name, items = items };
    }

    // A row: the item's name, count, description, icon, level pips, and its buy button with the price.
    static ShopItemButton RowPrefab()
    {
        UIView view = Make<UIView>("Row");
        view.size = new Vector2(440f, 100f);
        ShopItemButton row = view.gameObject.AddComponent<ShopItemButton>();
        row.button = Button("Buy", view, 160f, 0f);
        row.icon = Element<UIView>("Icon", view, -190f, 0f);
        row.icon.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Unlit/Texture"));
        Dictionary<string, object> fields = new Dictionary<string, object>
        {
            { "label", Text("Name", view, -60f, 30f) },
            { "count", Text("Count", view, -60f, 0f) },
            { "description", Text("Description", view, -60f, -30f) },
            { "price", Text("Price", view, 160f, -40f) },
            { "countOrUpgrade", Pip("Kind", view, 0f, Element<UIView>("Upgrade", view, 0f, 0f)) },
            { "upgradeLevel", Enumerable.Range(1, 5).Select(i => Pip("Level" + i, view, 20f * i, Text("Level" + i, view, 0f, 0f, "+"))).ToArray() }
        };
        foreach (KeyValuePair<string, object> field in fields)
        {
            typeof(ShopItemButton).GetField(field.Key, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(row, field.Value);
        }
        Engine.MakePrefab(view.gameObject);
        return row;
    }

    // An image when off, the given element when on.
    static UIIndicator Pip(string name, Component parent, float x, UIElement on)
    {
        UIIndicator pip = Element<UIIndicator>(name, parent, x, -40f);
        on.transform.SetParent(pip.transform, false);
        pip.states = new UIElement[] { Element<UIView>(name + "Off", pip, 0f, 0f), on };
        return pip;
    }

    // A tab page: its list (from the top of the page down) moved by the scroller under touches on the page; the rows generated, and
    // then, by hand, each row given its item and real-money rows their store price.
    static UILayer ShopList(string name, UIIndicator tabs, UIText label, ShopItemButton row, params ShopTab.ShopCategory[] categories)
    {
        UILayer page = Layer(name, tabs, 0f, -75f, 480f, 650f);
        Transform top = Make("Top", page.transform).transform;
        top.localPosition = new Vector3(0f, 300f, 0f);
        UILayer list = Layer(name + "List", top, 0f, 0f, 480f, 2000f);
        UITouchScroller scroller = list.gameObject.AddComponent<UITouchScroller>();
        scroller.layer = page;
        scroller.size = page.size;
        scroller.yArea = new Interval(0f, 0f);
        ScrollCentring clip = page.gameObject.AddComponent<ScrollCentring>();
        clip.view = page;
        clip.scroller = scroller;
        clip.materials = new List<Material>();
        ShopTab tab = page.gameObject.AddComponent<ShopTab>();
        tab.tabRoot = list;
        tab.categories = categories;
        tab.cateforyLabelPrefab = label;
        tab.buttonPrefab = row;
        tab.scroller = scroller;
        tab.itemSpace = 110;
        typeof(ShopTab).GetMethod("GenerateTab", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tab, null);
        ShopItemButton[] rows = list.GetComponentsInChildren<ShopItemButton>();
        ShopItemBase[] all = categories.SelectMany(c => c.items).ToArray();
        for (int i = 0; i < rows.Length; i++)
        {
            rows[i].item = all[i];
            rows[i].updatePrice = all[i].money is RealCurrency;
            rows[i].button.name = "Buy " + all[i].name;
        }
        return page;
    }

    // The balances over the menu and the shop, with the button to the coin packs.
    static void Balance()
    {
        StatePanel panel = UiScreen<StatePanel>("Balance", "Shop");
        AddToState(panel, "CubeSelect");
        panel.coins = Text("Coins", panel, 120f, 370f);
        panel.clovers = Text("Clovers", panel, 200f, 370f);
        panel.coinsGetButton = Button("GetCoins", panel, 200f, 320f);
        panel.cloverItem = cloverKeeper;
    }

    // The dialog of the (dangers') lives that offers a life for a clover when none is left.
    static void Lives()
    {
        lives.livesDialog = livesDialog;
        Text("LivesTitle", livesDialog, 0f, 200f, "Lives");
        livesDialog.close = Button("LivesClose", livesDialog, 180f, 250f);
        ShieldPurchase buy = QuickBuy("BuyLife", livesDialog, lifeItem, 0f);
        buy.currencyDialogName = cloverDialog.name;
    }

    // The bar over the menu: lives and the time to the next, boosts (their quick buy and the request
    // inbox in the shield dialog), the shop.
    static void TopBar(UIDialog shieldDialog)
    {
        UpperButtons bar = UiScreen<UpperButtons>("TopBar", "CubeSelect");
        bar.lifesButton = Button("LivesButton", bar, -200f, 330f);
        bar.lifesText = Text("Lives", bar.lifesButton, 0f, 0f);
        bar.lifesTimer = Text("LivesTimer", bar, -120f, 330f);
        bar.boostButton = Button("BoostsButton", bar, -30f, 330f);
        bar.boostText = Text("Boosts", bar.boostButton, 0f, 0f);
        bar.boostItem = boostItem;
        bar.shopButton = Button("TopShop", bar, 80f, 330f);
        shieldDialog.close = Button("ShieldClose", shieldDialog, 180f, 250f);
        QuickBuy("BuyBoost", shieldDialog, boostItem, 200f).currencyDialogName = coinsDialog.name;
        bar.block = Layer("Inbox", shieldDialog, 0f, -50f, 400f, 400f);
    }

    // The runners: the hero's looks, their shop items, and the carousel with its screen in the
    // mission details, where the runner is chosen before the run.
    static void Characters(Transform items, CurrencyPackManager packs)
    {
        CharacterManager manager = Make<CharacterManager>("Characters");
        manager.characters = new List<CharacterInfo>();
        CharacterRoulete roulette = Make<CharacterRoulete>("Carousel");
        string[] names = { "Red Runner", "Blue Runner", "Green Runner" };
        int[] prices = { 0, 5000, 10000 };
        roulette.characterViews = new Transform[names.Length];
        // A holder on the hero that follows the bone of the look worn.
        ActiveBoneFollow follow = Make<ActiveBoneFollow>("Bone Follower", hero.view);
        follow.bones = new Transform[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            CharacterShopItem item = Item<CharacterShopItem>(names[i], names[i], items);
            item.index = i;
            item.purchased = i == 0;
            Priced(item, prices[i], coinsDialog, packs);
            GameObject look = Make<MeshRenderer>(names[i] + " Look", hero.view).gameObject;
            follow.bones[i] = Make(names[i] + " Hips", look.transform).transform;
            follow.bones[i].localPosition = Vector3.up;
            manager.characters.Add(new CharacterInfo { name = names[i], character = look, shopItem = item, purchased = i == 0 });
            roulette.characterViews[i] = Make<MeshRenderer>(names[i] + " View", roulette.transform).transform;
        }
        typeof(CharacterRoulete).GetMethod("SetCircle", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(roulette, null);
        roulette.gameObject.SetActive(false);

        CharacterSelectScreen screen = UiScreen<CharacterSelectScreen>("CharacterSelect", "MissionDetails");
        screen.roulette = roulette;
        screen.characterRouleteRoot = roulette.gameObject;
        screen.selectOrPurchaseButton = Button("SelectCharacter", screen, 0f, -300f);
        screen.purchasedIndicator = Indicator("Purchased", screen, "locked", "owned");
        screen.selectedIndicator = Indicator("Selected", screen, "", "selected");
        screen.price = Text("CharacterPrice", screen, 120f, -250f);
        screen.charName = Text("CharacterName", screen, 0f, -200f);
        screen.sound = SoundClip("Carousel Sound", screen.transform);
        screen.animations = new CurveAnimation[0];
        SwipeControl swipe = Element<SwipeControl>("CarouselSwipe", screen, 0f, 0f);
        swipe.size = new Vector2(Screen.width, 300f);
        swipe.pauseBtn = screen.selectOrPurchaseButton;
        screen.input = screen.gameObject.AddComponent<CharacterSwipeInput>();
        screen.input.swipe = swipe;
    }

    static partial void DescribeShop(StringBuilder text)
    {
        if (Application.loadedLevel != 1 || !lives)
        {
            return;
        }
        text.AppendLine("wallet: coins " + PlayerData.coinsTotal + ", clovers " + cloverKeeper.count + ", boosts " + boostItem.count
            + ", lives " + lives.lives + " (refill " + lives.GetTimeToRefill() + ")");
        if (EtceteraAndroid.progress != null)
        {
            text.AppendLine("native progress " + EtceteraAndroid.progress);
        }
    }
}
