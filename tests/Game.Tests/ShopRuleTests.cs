/*
 * Checks the shop's pricing and lives rules directly on scene objects, each test starting from a
 * ShopTests.Started run. Two tests restart the game on the same PlayerPrefs file to see what
 * survives a restart, one of them across a culture change.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the shop and the lives rest on: balances, upgrade levels, pack choice, refill times, paid purchases.
/// </summary>
public class ShopRuleTests
{
    [Fact]
    public void TheBalanceDecidesWhatCanBePaidAndTheShortfall()
    {
        using (Run run = ShopTests.Started(450))
        {
            // Boost costs 300 (see H3) and magnet level one costs 500 (see H6), so with 450 coins
            // the boost has no shortfall and the magnet lacks 50; with no clovers, the one-clover
            // life lacks 1.
            Assert.Equal(0, Scenes.boostItem.CanPurchase());
            Assert.Equal(50, Scenes.powerups[0].CanPurchase());
            Scenes.cloverKeeper.count = 0;
            Assert.Equal(1, Scenes.lifeItem.CanPurchase());
        }
    }

    [Fact]
    public void TheSmallestPackThatCoversTheShortfallIsChosen()
    {
        using (Run run = ShopTests.Started())
        {
            CurrencyPackManager packs = GameObject.Find("Coin Packs").GetComponent<CurrencyPackManager>();
            // The pack chosen is the smallest amount that reaches the difference: exactly 1000
            // still fits pack 0, 1001 moves to pack 1, and past 15000 no pack covers it.
            Assert.Same(Scenes.coinPacks[0], packs.GetItemForDifference(1000));
            Assert.Same(Scenes.coinPacks[1], packs.GetItemForDifference(1001));
            Assert.Same(Scenes.coinPacks[2], packs.GetItemForDifference(15000));
            Assert.Null(packs.GetItemForDifference(15001));
        }
    }

    [Fact]
    public void LivesComeBackAfterFiveThenTwentyEightThenThirtyMinutes()
    {
        using (Run run = ShopTests.Started())
        {
            DateTime now = DateTime.Now;
            for (int i = 0; i < 3; i++)
            {
                Scenes.hero.Dead();
            }
            Assert.Equal(2, Scenes.lives.lives);
            // Lives start at 5, so three deaths leave 2 and fill the refill slots Times_00 to
            // Times_02, stored as date strings; each is measured from the time taken before the
            // deaths and then rounded.
            double[] minutes = Enumerable.Range(0, 3).Select(i => (DateTime.Parse(PlayerPrefs.GetString("Times_0" + i)) - now).TotalMinutes).ToArray();
            Assert.Equal(new[] { 5d, 28d, 30d }, minutes.Select(m => Math.Round(m)));
        }
    }

    [Fact]
    public void APassedRefillTimeGivesItsLifeBackAtTheNextStart()
    {
        string prefs;
        using (Run run = ShopTests.Started())
        {
            prefs = run.prefs;
            Scenes.hero.Dead();
            Scenes.hero.Dead();
            run.Do("quit");
            // Backdating the first slot by one second makes it due, so the next start gives its
            // life back: 5 - 2 + 1 = 4, and the next slot still has about 27 minutes left.
            PlayerPrefs.SetString("Times_00", DateTime.Now.AddSeconds(-1).ToString());
            PlayerPrefs.Save();
        }
        using (Run run = new Run(prefs))
        {
            PlayerData.Load();
            run.Do("wait 1");
            Assert.Equal(4, Scenes.lives.lives);
            Assert.Contains("lives 4 (refill 27:", run.Do("screen"));
        }
    }

    // The device's language settings changed between the two starts.
    [Fact]
    public void TheRefillTimesAreReadBackAfterTheCultureChanged()
    {
        string prefs;
        CultureInfo culture = CultureInfo.CurrentCulture;
        try
        {
            // The refill dates are written in the Korean culture's format and read back under the
            // restored culture.
            CultureInfo.CurrentCulture = new CultureInfo("ko-KR");
            using (Run run = ShopTests.Started())
            {
                prefs = run.prefs;
                Scenes.hero.Dead();
                run.Do("quit");
            }
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
        using (Run run = new Run(prefs))
        {
            PlayerData.Load();
            Assert.Contains("lives 4 (refill 04:", run.Do("wait 1", "screen"));
            Assert.DoesNotContain("Application.Quit", run.Log);
            Assert.DoesNotContain("FormatException", run.Log);
        }
    }

    [Fact]
    public void AShopItemKeepsItsTextsWhenEnabledAgain()
    {
        using (Run run = ShopTests.Started())
        {
            ConsumableShopItem pack = Scenes.coinPacks[0];
            pack.gameObject.SetActive(false);
            pack.gameObject.SetActive(true);
            Assert.Equal(new[] { "Bag of coins", "1000 coins" }, new[] { pack.itemName, pack.longDescription });
        }
    }

    [Fact]
    public void APaidPackCreditsItsCoinsAndCloversAndKeepsThem()
    {
        using (Run run = ShopTests.Started(10))
        {
            run.Do("tap ShopButton", "wait 0.2", "tap TabCoins", "wait 0.2");
            IAP.PayNextPurchase();
            run.Do("tap Buy Coins Medium", "wait 0.2");
            // Medium adds 5000 coins, so 10 becomes 5010, and the same value is already in
            // PlayerPrefs.
            Assert.Equal(5010, PlayerData.coinsTotal);
            Assert.Equal(5010, PlayerPrefs.GetInt("CoinsTotal"));
            IAP.PayNextPurchase();
            run.Do("tap Buy Clovers Small", "wait 0.2", "tap Buy Clovers Small", "wait 0.2");
            Assert.Equal(5, PlayerPrefs.GetInt("CloverKeeper count"));
        }
    }
}
