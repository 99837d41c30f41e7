/*
 * Drives the Player's scene 1 with the same text commands a player would give (tap, wait, swipe,
 * screen, pause, quit) and checks the shop screens, coin and clover balances, store purchases, the
 * character carousel and lives. Results are checked against both the live objects and PlayerPrefs.
 * Started seeds PlayerPrefs before PlayerData.Load reads them, so the seeded balances take effect.
 * Real-money purchases here are paid after IAP.PayNextPurchase, and H7 taps one without it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The shop, currencies, billing, characters and lives through the Player's scene 1.
/// </summary>
public class ShopTests
{
    // Scene 1 on the main screen, the notification question answered yes, with these coins.
    internal static Run Started(int coins = 0)
    {
        Run run = new Run();
        PlayerPrefs.SetInt("Shown", 1);
        PlayerPrefs.SetInt("CoinsTotal", coins);
        NotificationManager.TurnOn();
        PlayerData.Load();
        // The one-second wait lets the scene settle before the first command.
        run.Do("wait 1");
        return run;
    }

    static string State
    {
        // Name of the UI state shown last, used to tell which screen or dialog a command led to.
        get { return UIStatesController.Find().LastActive; }
    }

    static AndroidBillingManager Billing
    {
        // Product entries of the billing manager, looked up by store product id.
        get { return Finder.Find<AndroidBillingManager>(); }
    }

    [Fact]
    public void H1_TheShopOpensOnItsTabWithTheStorePrices()
    {
        using (Run run = Started())
        {
            string screen = run.Do("tap ShopButton", "wait 0.2", "screen");
            Assert.Equal("Shop", State);
            Assert.Contains("text TabItemsState: on", screen);
            Assert.Contains("button Buy Boost", screen);
            // Store prices are held in millionths: 990000 is 0.99, the price the coin pack shows
            // in H2.
            Assert.Equal("990000", Billing["android.test.purchased"].priceMicro);
            // Leaving and reopening the shop must bring back the tab chosen last, not the default
            // items tab.
            screen = run.Do("tap TabCoins", "wait 0.2", "tap ShopBack", "wait 0.5", "tap ShopButton", "wait 0.2", "screen");
            Assert.Contains("text TabCoinsState: on", screen);
        }
    }

    [Fact]
    public void H2_TheCoinsTabListsThePacksAtStorePricesAndTheListScrolls()
    {
        using (Run run = Started())
        {
            string screen = run.Do("tap ShopButton", "wait 0.2", "tap TabCoins", "wait 0.2", "screen");
            Assert.Contains("text TabCoinsState: on", screen);
            Assert.Contains("button Buy Clovers Small", screen);
            Assert.Null(EtceteraAndroid.progress);
            Assert.Equal("0.99", ((RealCurrency)Scenes.coinPacks[2].money).realPrice);
            // Two swipes scroll the items list far enough to bring the Shield row on screen.
            screen = run.Do("tap TabItems", "wait 0.2", "swipe up", "swipe up", "wait 0.2", "screen");
            Assert.Contains("button Buy Shield", screen);
        }
    }

    // The editor's Generate run again on the items tab, with a long consumable added: the new rows keep
    // their default price update and the consumables' rows no item.
    [Fact]
    public void H2_AGeneratedTabShowsALongConsumableAndEveryRowsPrice()
    {
        using (Run run = Started())
        {
            GameObject saver = new GameObject("Saver");
            // The object stays inactive while its components are added and filled in, so Unity
            // runs their Awake only after the name, price and money are set.
            saver.SetActive(false);
            ConsumableShopItemLong item = saver.AddComponent<ConsumableShopItemLong>();
            item.itemName = "Saver";
            IngameCurrency money = saver.AddComponent<IngameCurrency>();
            money.price = 200;
            item.money = money;
            saver.SetActive(true);
            ShopTab tab = Resources.FindObjectsOfTypeAll<ShopTab>().First(t => t.name == "ItemsPage");
            // The item is appended to the first category of the items tab before the editor
            // command rebuilds its rows.
            tab.categories[0].items = tab.categories[0].items.Concat(new ShopItemBase[] { item }).ToArray();
            run.Do("menu ItemsPage Generate");
            // Closing and reopening the shop shows the rebuilt tab.
            string screen = run.Do("tap ShopButton", "wait 0.2", "tap ShopBack", "wait 0.5", "tap ShopButton", "wait 0.2", "screen");
            Assert.Contains("text Name: Saver", screen);
            Assert.Contains("text Price: 200", screen);
            Assert.DoesNotContain("Exception", run.Log);
        }
    }

    [Fact]
    public void H3_AConsumableIsBoughtWithCoinsOrTheCoinPacksAreOffered()
    {
        using (Run run = Started(400))
        {
            string log = run.Do("tap ShopButton", "wait 0.2", "tap Buy Boost", "wait 0.2");
            // The purchase flow's steps are logged with numbers: the open step must come first,
            // and the completed transaction must be step 4, following step 2.
            Assert.Matches("FlowStep flow=Purchase, flowId=\\d+, step=open, stepNumber=1, previousStep=0, status=ok", log);
            Assert.Contains("step=transaction completed, stepNumber=4, previousStep=2, status=success", log);
            Assert.DoesNotContain("not in a started flow", log);
            // Boost costs 300, so 400 leaves 100. That is too little for a second boost, so the
            // second tap opens the coins dialog and the count stays at 1.
            Assert.Equal(100, PlayerData.coinsTotal);
            Assert.Equal(1, PlayerPrefs.GetInt("Boost count"));
            run.Do("tap Buy Boost", "wait 0.5");
            Assert.Equal(100, PlayerData.coinsTotal);
            Assert.Equal(1, Scenes.boostItem.count);
            Assert.Equal("CoinsDialog", State);
        }
    }

    [Fact]
    public void H4_APowerUpIsUpgradedUntilItsLastLevel()
    {
        using (Run run = Started(20000))
        {
            UpgradeableShopItem magnet = Scenes.powerups[0];
            run.Do("tap ShopButton", "wait 0.2");
            for (int i = 0; i < 5; i++)
            {
                run.Do("tap Buy Magnet", "wait 0.2");
            }
            Assert.Equal(5, magnet.level);
            Assert.Equal(50f, magnet.itemToUse.duration);
            // Five levels cost 15500 together. Once the last level is reached, the price reads -1
            // and the buy button is no longer listed.
            Assert.Equal(20000 - 15500, PlayerData.coinsTotal);
            Assert.Equal(-1f, magnet.money.GetAmount());
            string screen = run.Do("tap ShopBack", "wait 0.5", "tap ShopButton", "wait 0.2", "screen");
            Assert.DoesNotContain("button Buy Magnet", screen);
            Assert.Equal(5, PlayerPrefs.GetInt("Magnet level"));
        }
    }

    [Fact]
    public void H5_ALifeIsPaidWithAClover()
    {
        using (Run run = Started())
        {
            Scenes.cloverKeeper.count = 3;
            Scenes.lives.lives = 3;
            string log = run.Do("tap ShopButton", "wait 0.2", "tap Buy Lives", "wait 0.2");
            // The log gives the clovers left after paying one: 3 becomes 2, and lives go from 3 to
            // 4.
            Assert.Contains("In Game Purchase Finished {name=Lives, count=0, currencyType=Clover, currencyNeed=1, currencyCount=2,", log);
            Assert.Equal(2, Scenes.cloverKeeper.count);
            Assert.Equal(4, Scenes.lives.lives);
        }
    }

    [Fact]
    public void H6_AShortfallOffersTheSmallestCoveringPackAndRetriesWhenItIsPaid()
    {
        using (Run run = Started(1000))
        {
            // Level one costs 500, leaving 500. Level two needs 1000, so the second tap falls 500
            // short and the small pack is offered.
            run.Do("tap ShopButton", "wait 0.2", "tap Buy Magnet", "tap Buy Magnet", "wait 0.5");
            Assert.Equal("CoinsDialog", State);
            Assert.Equal(500, CurrencyDialogHelper.difference);
            Assert.Same(Scenes.coinPacks[0], CurrencyDialogHelper.shopItem);
            IAP.PayNextPurchase();
            // Once the 1000-coin pack is paid, the upgrade is retried: 500 + 1000 - 1000 leaves
            // 500 at level 2.
            run.Do("tap Offer Coins Small", "wait 0.5");
            Assert.Equal("Shop", State);
            Assert.Equal(2, Scenes.powerups[0].level);
            Assert.Equal(500, PlayerData.coinsTotal);
        }
    }

    [Fact]
    public void H7_ARealMoneyPackEndsUnpaidThroughTheStore()
    {
        using (Run run = Started(10))
        {
            // No IAP.PayNextPurchase came before these taps, so the store reports the test product
            // unpaid and no coins or clovers are added.
            string log = run.Do("tap ShopButton", "wait 0.2", "tap TabCoins", "wait 0.2", "tap Buy Coins Large", "wait 0.2");
            Assert.Contains("Purchasing error: Billing unavailable: android.test.purchased was not paid", log);
            Assert.Equal(10, PlayerData.coinsTotal);
            run.Do("tap Buy Clovers Small", "wait 0.2");
            Assert.Equal(0, Scenes.cloverKeeper.count);
        }
    }

    [Fact]
    public void H9_ARunnerIsBoughtWithCoinsAndChosenOnTheCarouselAndStaysChosenAfterARestart()
    {
        string prefs;
        using (Run run = Started(6000))
        {
            CharacterManager manager = CharacterManager.Find();
            // The carousel is on the mission details screen, opened here after jumping to the
            // mission at index 1 and starting it.
            Scenes.missionManager.JumpToMissionByIndex(1);
            Scenes.missionManager.StartAvailable();
            UIStatesController.Find().Show("MissionDetails");
            // Swiping left moves the carousel to the second runner, which is locked at 5000 coins.
            string screen = run.Do("wait 0.5", "swipe left", "wait 0.2", "screen");
            Assert.Contains("text CharacterName: Blue runner", screen);
            Assert.Contains("text CharacterPrice: 5000", screen);
            Assert.Contains("text Purchased: locked", screen);
            // Selecting the locked runner buys it: 6000 - 5000 leaves 1000, and its model is shown
            // instead of the first one's. Both the index and its purchase flag are written to
            // PlayerPrefs.
            screen = run.Do("tap SelectCharacter", "wait 0.2", "screen");
            Assert.Contains("text Selected: selected", screen);
            Assert.Equal(1000, PlayerData.coinsTotal);
            Assert.True(manager.characters[1].character.activeSelf);
            Assert.False(manager.characters[0].character.activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("CharacterIndex"));
            Assert.Equal(1, PlayerPrefs.GetInt("Blue Runner"));
            // The next runner can't be paid from the 1000 left, so selecting it opens the coins
            // dialog and the selection stays at 1.
            run.Do("swipe left", "wait 0.2", "tap SelectCharacter", "wait 0.5");
            Assert.Equal(1, manager.selectedCharacter);
            Assert.Equal("CoinsDialog", State);
            Assert.DoesNotContain("not in a started flow", run.Log);
            run.Do("quit");
            prefs = run.prefs;
        }
        // A new Run on the same prefs file restarts the game, and the restart must restore the
        // bought and selected runner.
        using (Run run = new Run(prefs))
        {
            run.Do("wait 1");
            Assert.Equal(1, CharacterManager.Find().selectedCharacter);
            Assert.True(CharacterManager.Find().characters[1].character.activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("Blue Runner"));
        }
    }

    [Fact]
    public void H10_TheBalancesFollowPurchasesAndGetCoinsOpensThePacks()
    {
        using (Run run = Started(1000))
        {
            Assert.Contains("text Coins: 1000", run.Do("screen"));
            // The boost's 300 coins come off the displayed balance at once.
            Assert.Contains("text Coins: 700", run.Do("tap ShopButton", "wait 0.2", "tap Buy Boost", "wait 0.2", "screen"));
            string screen = run.Do("tap GetCoins", "wait 0.2", "screen");
            Assert.Contains("text TabCoinsState: on", screen);
            Assert.Contains("text Coins: 700", screen);
            run.Do("tap ShopBack", "wait 0.5");
            // Back returns to CubeSelect, where GetCoins was tapped.
            Assert.Equal("CubeSelect", State);
        }
    }

    [Fact]
    public void I1_ALifeIsLostAtTheFinalDeathAndComesBackWithTime()
    {
        using (Run run = Started())
        {
            Scenes.hero.Dead();
            // Lives start at 5. The death starts a refill timer of just under five minutes and
            // records one entry in TimesCount.
            Assert.Equal(4, Scenes.lives.lives);
            Assert.Contains("lives 4 (refill 04:5", run.Do("screen"));
            Assert.Equal(1, PlayerPrefs.GetInt("TimesCount"));
        }
    }

    [Fact]
    public void I2_WithNoLivesTheLivesDialogOffersOneForACloverAndPlayGoesOn()
    {
        using (Run run = Started())
        {
            Scenes.lives.lives = 0;
            bool played = false;
            // With no lives, TryToPlay refuses and keeps the callback, which runs only once a life
            // is bought.
            Assert.False(Scenes.lives.TryToPlay(() => played = true));
            // Without clovers, buying a life opens the clover dialog, and closing it goes back to
            // the lives dialog.
            run.Do("wait 0.5", "tap BuyLife", "wait 0.5");
            Assert.Equal("CloverDialog", State);
            run.Do("tap CloverDialogClose", "wait 0.5");
            Assert.Equal("LifesDialog", State);
            Scenes.cloverKeeper.count = 1;
            run.Do("tap BuyLife", "wait 0.5");
            Assert.Equal(1, Scenes.lives.lives);
            Assert.True(played);
            Assert.Equal("CubeSelect", State);
        }
    }

    [Fact]
    public void I3_WithNoLivesAPauseSchedulesTheLivesFullNotification()
    {
        using (Run run = Started())
        {
            Scenes.lives.lives = 1;
            Scenes.hero.Dead();
            // Pausing with no lives left schedules a single notification for when lives are full,
            // and resuming removes it.
            run.Do("pause");
            Assert.Contains("You now have full lives!", EtceteraAndroid.notifications.Values.Single());
            run.Do("resume");
            Assert.Empty(EtceteraAndroid.notifications);
        }
    }

    [Fact]
    public void I4_ALifePickupAddsALifeAndTheTopBarShowsThemAndOpensTheLivesDialog()
    {
        using (Run run = Started())
        {
            Scenes.lives.lives = 3;
            Scenes.hero.Dead();
            // The death takes lives from 3 to 2, and the pickup brings them back to 3 while the
            // refill timer keeps running.
            Scenes.lifeItem.itemToUse.Apply(Scenes.hero);
            string screen = run.Do("wait 0.1", "screen");
            Assert.Contains("text Lives: 3", screen);
            Assert.Contains("text LivesTimer: 04:5", screen);
            Assert.Contains("Flurry event: Shop Opened {source=CubeSelect, type=LifesDialog,", run.Do("tap LivesButton", "wait 0.5"));
            Assert.Equal("LifesDialog", State);
            // Filling to five lives stops the timer and shows FULL.
            Scenes.lives.GetLives(5);
            Assert.Contains("lives 5 (refill FULL)", run.Do("screen"));
        }
    }
}
