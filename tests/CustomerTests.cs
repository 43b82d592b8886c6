/*
 * Tests customer spawning, weighted choice, master-data reads and saving through the shared
 * customerManager singleton. Each test calls Play.Start first, which rebuilds the scene and clears
 * saved settings unless keepSave is set. The tests change state on other managers (facility,
 * season, strategy, stock, book, work, fever mode) between calls to check how ChooseCustomer
 * reacts. The save test runs several starts in sequence, each reading what the one before it left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CustomerTests
{
    static customerManager manager { get { return customerManager.instance; } }
    /// <summary>
    /// Exactly the union of the sets that ChangeID2kare returns across the four months below: {0,
    /// 4, 8} plus 17, 15, 25 or 24.
    /// </summary>
    static readonly int[] kareIds = { 0, 4, 8, 15, 17, 24, 25 };

    /// <summary>
    /// The draws are lazy, so each Assert.All makes 60 fresh ChooseCustomer calls under whatever
    /// state is set at that moment.
    /// </summary>
    static IEnumerable<int> Draws(bool fromWork = false) { return Enumerable.Range(0, 60).Select(_ => manager.ChooseCustomer(fromWork)); }

    [Fact]
    public void CustomersArriveUnderTheCanvasUntilTheShopIsFull()
    {
        Play.Start();
        // A little over five seconds of play should bring exactly one customer in by itself.
        GameScene.Run(5.1f);
        Assert.Single(manager.customerList);
        Vector3[] entries = manager.randomEntryPoint.Select(p => p.transform.position).ToArray();
        Assert.Contains(manager.customerList[0].transform.position, entries);
        Assert.Equal("Canvas-customer", manager.customerList[0].transform.parent.name);

        // With false the customer appears at a move point instead of an entry point.
        manager.Entry(false);
        Vector3[] moves = manager.randomMovePointGrpObj1.Select(p => p.transform.position).ToArray();
        Assert.Contains(manager.customerList[1].transform.position, moves);
        // Twenty extra calls go well past the cap, so the count shows the limit rather than the
        // number of calls.
        for (int i = 0; i < 20; i++) manager.Entry();
        // The cap is entryNowMax plus the facility bonus, which comes to 7 on a fresh start.
        Assert.Equal(manager.entryNowMax + facilityManager.instance.GetCustomerAdd(), manager.customerList.Count);
        Assert.Equal(7, manager.customerList.Count);
    }

    [Fact]
    public void ChoiceWeighsOnlyWhatTheRulesAllow()
    {
        Play.Start();
        var data = (Entity_customerParam)Resources.Load("MasterData/customerParam");
        // With every base weight at zero, only the later rules can make a customer eligible.
        data.param.ForEach(p => p.baseWeight = 0);
        facilityManager.instance.facilityList[0].isBuild = false;
        seasonManager.instance.month = 3;
        // A -1 means no customer could be chosen, and Entry then adds nothing.
        Assert.Equal(-1, manager.ChooseCustomer());
        manager.Entry();
        Assert.Empty(manager.customerList);
        // ChooseCustomerFake still returns an ID when ChooseCustomer has none, and that ID depends
        // on the month (21 here, 22 in month 6).
        Assert.Equal(21, manager.ChooseCustomerFake());

        GameManager.instance.InitFeverMode(false);
        // Fever mode limits the draws to rarity 4 and above.
        Assert.All(Draws(), id => Assert.True(manager.GetRarity(id) >= 4));
        GameManager.instance.feverMode = GameManager.FEVERMODE.NONE;
        facilityManager.instance.facilityList[0].isBuild = true;
        // Building facility 0 limits the draws to rarity 3 instead.
        Assert.All(Draws(), id => Assert.Equal(3, manager.GetRarity(id)));

        // Customer 14 comes in March to May only; April is month 3.
        facilityManager.instance.facilityList[0].isBuild = false;
        // The strategy weight is the only nonzero weight, so every draw must be 14 while the month
        // allows it.
        strategyManager.instance.customerAddWeight[14] = 1;
        Assert.All(Draws(), id => Assert.Equal(14, id));
        seasonManager.instance.month = 6;
        Assert.Equal(-1, manager.ChooseCustomer());
        Assert.Equal(22, manager.ChooseCustomerFake());

        // From a work: only customers in the book and not on a work.
        stockManager.instance.weight = 1;
        // With the stock weight set but nothing in the book, neither chooser finds a customer for
        // a work.
        Assert.Equal(-1, manager.ChooseCustomer(true));
        Assert.Equal(-1, manager.ChooseCustomerFake(true));
        bookManager.instance.isGet[bookManager.instance.CategoryIndexToBookIndex(bookManager.CATEGORY.CUSTOMER, 5)] = true;
        bookManager.instance.isGet[bookManager.instance.CategoryIndexToBookIndex(bookManager.CATEGORY.CUSTOMER, 6)] = true;
        // Customer 6 is in the book but already on a work, which leaves 5 as the only valid draw.
        workManager.instance.AddWork(6);
        Assert.All(Draws(true), id => Assert.Equal(5, id));
    }

    [Fact]
    public void CoinsAreMoneyOverCoinValue()
    {
        Play.Start();
        Assert.Equal(2, manager.GetCreateCoinNum(6));
    }

    [Fact]
    public void MasterDataAndEntriesReadBack()
    {
        Play.Start();
        Assert.Equal(26, manager.Count());
        Assert.Equal(new object[] { "ねこ", "店番", "ひなたぼっこが好き。", 1 }, new object[] { manager.GetName(1), manager.GetWorkName(1), manager.GetDescription(1), manager.GetRarity(1) });
        // Customer 14's master data is expected to give 4 for index 1.
        Assert.Equal(4, manager.GetEntryMonth(14, 1));
        manager.Entry();
        GameObject first = manager.customerList[0];
        Assert.True(manager.isAlreadyEntry(first.GetComponent<customer>().GetID()));
        // A GameObject that is not in customerList leaves the list unchanged.
        manager.SubEntryCount(new GameObject("passer-by"));
        Assert.Single(manager.customerList);
        manager.SubEntryCount(first);
        Assert.Empty(manager.customerList);
    }

    [Fact]
    public void WitheredCustomersTurnIntoThePlantsOfTheSeason()
    {
        Play.Start();
        foreach (var (month, seasonal) in new[] { (3, 17), (6, 15), (9, 25), (0, 24) })
        {
            seasonManager.instance.month = month;
            // Sixty calls are enough to reach every possible result; Distinct and OrderBy turn
            // them into a set that does not depend on order.
            int[] ids = Enumerable.Range(0, 60).Select(_ => manager.ChangeID2kare(1)).Distinct().OrderBy(i => i).ToArray();
            Assert.Equal(new[] { 0, 4, 8, seasonal }.OrderBy(i => i), ids);
        }
    }

    [Fact]
    public void SavedCustomersComeBackAndWitherAfterALongAbsence()
    {
        Play.Start();
        for (int i = 0; i < 3; i++) manager.Entry(false);
        // Only the first customer is marked, so the other two show what an unmarked customer looks
        // like after a reload.
        manager.customerList[0].GetComponent<customer>().SetKare(true);
        var saved = manager.customerList.Select(c => c.GetComponent<customer>()).Select(c => (c.GetID(), c.GetBG(), c.IsKare())).ToArray();
        Host.Quit();

        Play.Start(keepSave: true);
        customer[] back = manager.customerList.Select(c => c.GetComponent<customer>()).ToArray();
        // Unmarked customers come back with the same ID, BG and flag.
        Assert.Equal(saved.Skip(1), back.Skip(1).Select(c => (c.GetID(), c.GetBG(), c.IsKare())));
        Assert.True(back[0].IsKare());
        // The marked customer's ID is only checked to be in kareIds, since it may change.
        Assert.Contains(back[0].GetID(), kareIds);

        // 1800 s of grace + 600 s for the one built facility.
        PlayerPrefs.SetString("sleepTime", DateTime.Now.AddSeconds(-2300).ToString("o"));
        Play.Start(keepSave: true);
        // 2300 s is below the 2400 s limit, so only the customer marked earlier is still in that
        // state.
        Assert.Equal(1, manager.customerList.Count(c => c.GetComponent<customer>().IsKare()));
        PlayerPrefs.SetString("sleepTime", DateTime.Now.AddSeconds(-2500).ToString("o"));
        Play.Start(keepSave: true);
        // 2500 s is over the limit, so all three customers return marked.
        Assert.Equal(3, manager.customerList.Count(c => c.GetComponent<customer>().IsKare()));
    }
}
