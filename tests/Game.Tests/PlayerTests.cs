/*
 * Checks that a newly started Player fills its default items and base figures from its loaded
 * tables, and that gold, zuanshi, login count and equipment levels survive a restart. It also
 * checks that table cells outside a row read as empty, and that spending more than is held is
 * refused. A restart is always Engine.Reset, then DataPath set again, then StartPlayer. That way
 * the new Player can only see what the previous one wrote to the save folder.
 */
using UnityEngine;
using Xunit;

/// <summary>JOB 3: the player's progress, its record and the figures from the tables.</summary>
public class PlayerTests : GameTest
{
    [Fact]
    public void FirstPlayMakesTheDefaultItemsAndFiguresFromTheTables()
    {
        Player p = StartPlayer();

        // Ids sorts the ids, so the order of the item array does not matter, only which ids are
        // present.
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Ids(p.Playeritems_chaoren));
        Assert.Equal(new[] { 11, 12, 13, 14, 15 }, Ids(p.Playeritems_car));
        // Of the five weapons only the first starts unlocked; its id is 21, continuing after the
        // car ids 11 to 15.
        Assert.Equal(new[] { true, false, false, false, false }, System.Array.ConvertAll(p.Playeritems_weapon, i => i.unlock));
        Assert.Equal(21, p.Playeritems_weapon[0].id);
        // The base figures are compared with entry 1 of each data list, not entry 0.
        Assert.Equal(p.carDatas[1].HP_Base, p.MaxHP);
        Assert.Equal(p.weapondatas[1].Hurt_Base, p.Hurt);
        Assert.Equal(p.chaorendatas[1].skillhurt_base, p.SkillHurt);
        Assert.Equal(new[] { 5, 6, 7 }, p.DayTasks);
        // Every novice task id must point at a task whose kind is 1.
        Assert.All(p.Greenhandtasks, id => Assert.Equal(1, p.taskdatas[id].kind));
        Assert.Equal(33, p.storymodeldatas.Count);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ProgressSurvivesARestartOfThePlayerObject()
    {
        Player p = StartPlayer();
        p.goldAdd(500);
        p.zuanshiAdd(20);
        // This raises car slot 0 to level 2, which the restart below must keep.
        p.EquipUP(0, "car", 2);
        p.GameLoginCoutAdd();

        Engine.Reset();
        // DataPath is set again after Reset so the new Player reads the same save folder.
        Engine.DataPath = dataPath;
        p = StartPlayer();

        Assert.Equal(500, p.gold);
        Assert.Equal(20, p.zuanshi);
        Assert.Equal(1, p.Logincout);
        Assert.Equal(2, p.Playeritems_car[0].level);
        // MaxHP is derived from the saved level: HP_Base plus level times HPAdd, so level 2 gives
        // HP_Base + 2·HPAdd.
        Assert.Equal(p.carDatas[1].HP_Base + 2 * p.carDatas[1].HPAdd, p.MaxHP);
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Ids(p.Playeritems_chaoren));
    }

    [Fact]
    public void ATablesCellOutsideItsRowIsEmptyAndARowsNameIsItsText()
    {
        Player p = StartPlayer();
        // The tables share method names but no shared type is used here, so each is called through
        // dynamic.
        foreach (dynamic table in new Component[] { p.GetComponent<LoadChaoRen>(), p.GetComponent<LoadMonster>(), p.GetComponent<LoadStoryModelGuanka>(),
            p.GetComponent<LoadFaiPai>(), p.GetComponent<LoadFaiPai_daoju>(), p.GetComponent<LoadFaiPai_equip>(), p.GetComponent<LoadCar>() })
        {
            // The table's last line end leaves a last row of one cell.
            Assert.Equal("", (string)table.GetDataByRowAndCol(table.GetSize() - 1, 1));
            // Negative row or column indices also give an empty string instead of failing.
            Assert.Equal("", (string)table.GetDataByRowAndCol(1, -1));
            Assert.Equal("", (string)table.GetDataByRowAndCol(-1, 0));
            // LoadCar takes part only in the empty-cell checks, not in the row-name check.
            if (table is LoadCar) continue;
            string name = table.GetName(1);
            // A row's name starts with its first two cells, each followed by a comma.
            Assert.StartsWith(table.GetDataByRowAndCol(1, 0) + "," + table.GetDataByRowAndCol(1, 1) + ",", name);
        }
    }

    static int[] Ids(ItemData[] items)
    {
        int[] ids = System.Array.ConvertAll(items, i => i.id);
        System.Array.Sort(ids);
        return ids;
    }

    [Fact]
    public void SpendingMoreGoldOrGemsThanHeldIsRefusedAndChangesNothing()
    {
        Player p = StartPlayer();
        p.goldAdd(100);
        p.zuanshiAdd(10);

        // A refused spend returns false and leaves both balances as they were.
        Assert.False(p.UseGold(150));
        Assert.False(p.Usezuanshi(11));
        Assert.Equal(100, p.gold);
        Assert.Equal(10, p.zuanshi);

        // Spending exactly the amount held is allowed, and the resulting zero balances must
        // persist after a restart.
        Assert.True(p.UseGold(100));
        Assert.True(p.Usezuanshi(10));
        Engine.Reset();
        Engine.DataPath = dataPath;
        p = StartPlayer();
        Assert.Equal(0, p.gold);
        Assert.Equal(0, p.zuanshi);
    }
}
