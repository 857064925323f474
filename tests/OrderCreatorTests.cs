using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using WebBaseClass.PetaPoco;
using Xunit;
using ZTOrderToSAP;
using ZTOrderToSAP.Models;

// Each test seeds its own TaskID in EPDB (db/start.sh), calls OrderCreator.CreateOrder as the OA
// workflow does, and reads the tables back.
public class OrderCreatorTests
{
    /// <summary>
    /// The connection is read from OrderCreator's private static field, so the tests and the code
    /// under test share one database; renaming that field makes this type fail to initialize.
    /// </summary>
    static readonly Database Db = (Database)typeof(OrderCreator).GetField("database", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

    /// <summary>
    /// Seed deletes from every table listed here; a table with a TaskID that is not listed would
    /// keep rows from earlier runs and could break the count asserts.
    /// </summary>
    static readonly Type[] Tables = { typeof(Sale_ZTOrder), typeof(Sale_ZTOrder_Line), typeof(Sale_ZTOrder_CurrentLine), typeof(Sale_ZTOrder_BZSQB), typeof(Sale_ZTOrder_Bill), typeof(Sale_ZTOrder_BillingLine) };

    /// <summary>Replaces the task's rows: an order for SAP customer 100001 with type ZZJ, then the rows given.</summary>
    static void Seed(int task, Action<Sale_ZTOrder> order, params object[] rows)
    {
        // Deleting first makes a rerun of the same task start from the same rows.
        foreach (var t in Tables) Db.Execute("delete from dbo." + t.GetCustomAttribute<TableNameAttribute>().Value + " where TaskID=@0", task);
        var o = new Sale_ZTOrder { TaskID = task, SN = "ZTZX2612" + task, SalesDocumentType = "ZZJ", CustomerNum = "100001" };
        // The callback edits the header before it is inserted, so each test's overrides are what
        // CreateOrder reads.
        order?.Invoke(o);
        Db.Insert(o);
        foreach (var row in rows)
        {
            // Every seeded row type must have a TaskID property; this sets it so callers can leave
            // it out.
            row.GetType().GetProperty("TaskID").SetValue(row, task);
            // Insert writes the generated Id back onto the object, and a second Insert of the same
            // object makes a new row, which SecondBillOfATaskIsNumberedTwo relies on.
            Db.Insert(row);
        }
    }

    /// <summary>
    /// Ordering by Id returns rows in seeding order, which the sequence asserts below depend on.
    /// </summary>
    static List<T> Rows<T>(int task) => Db.Fetch<T>("select * from dbo." + typeof(T).GetCustomAttribute<TableNameAttribute>().Value + " where TaskID=@0 order by Id", task);

    /// <summary>
    /// Single throws unless the task has exactly one header row.
    /// </summary>
    static Sale_ZTOrder Order(int task) => Rows<Sale_ZTOrder>(task).Single();

    [Fact]
    public void DealerBillingCreatesTheSapOrderAndRecordsTheBill()
    {
        Seed(1, null,
            new Sale_ZTOrder_Line { ProjectNum = 1, MaterialNum = "M1", 设计数量 = 10, 已开单数量 = 0, 行折扣扣减 = 0 },
            new Sale_ZTOrder_Line { ProjectNum = 2, MaterialNum = "M2", 设计数量 = 5, 行折扣扣减 = 0 },
            new Sale_ZTOrder_CurrentLine { ProjectNum = 1, MaterialNum = "M1", Qty = 4, 经销价 = 20, 行折扣扣减 = 0, Batch = "B1", Factory = "F1", Address = "A1" },
            new Sale_ZTOrder_CurrentLine { ProjectNum = 2, MaterialNum = "M2", Qty = 5, 经销价 = 30, 行折扣扣减 = 0, Batch = "B2", Factory = "F2", Address = "A2" });

        OrderCreator.CreateOrder(1, "经销商开单");

        var order = Order(1);
        Assert.False(string.IsNullOrWhiteSpace(order.SalesDocument));
        Assert.Equal("是", order.当前开单完成);
        var bill = Rows<Sale_ZTOrder_Bill>(1).Single();
        Assert.Equal((1, order.SalesDocument), (bill.BillingNum, bill.SalesDocument));
        // Two current lines give billing lines numbered 10 and 20, not the ProjectNum values 1 and
        // 2 they came from.
        Assert.Equal(new[] { 10, 20 }, Rows<Sale_ZTOrder_BillingLine>(1).Select(l => l.ProjectNum));
        // Each design line takes its billed quantity (4, 5), batch, factory and address from the
        // matching current line, plus the new SAP document number.
        Assert.Equal(new[] { "4 B1 F1 A1 " + order.SalesDocument, "5 B2 F2 A2 " + order.SalesDocument },
            Rows<Sale_ZTOrder_Line>(1).Select(l => $"{l.已开单数量} {l.Batch} {l.Factory} {l.Address} {l.销售凭证号}"));
        Assert.Empty(Rows<Sale_ZTOrder_CurrentLine>(1));
    }

    [Fact]
    public void FinanceBillsMaterialsWithoutDealerPrice()
    {
        // The current line has no dealer price, so only the finance state may bill it; afterwards
        // the note is set and the flag goes back to 否.
        Seed(2, o => o.通知财务部开单无经销价产品 = "是",
            new Sale_ZTOrder_Line { ProjectNum = 1, MaterialNum = "M1", 设计数量 = 10, 已开单数量 = 0, 行折扣扣减 = 0, 备注 = "" },
            new Sale_ZTOrder_CurrentLine { ProjectNum = 1, MaterialNum = "M1", Qty = 4, 行折扣扣减 = 0 });

        OrderCreator.CreateOrder(2, "财务部开单无经销价物料");

        Assert.Single(Rows<Sale_ZTOrder_Bill>(2));
        Assert.Equal("财务部开单无价格物料", Rows<Sale_ZTOrder_Line>(2).Single().备注);
        Assert.Equal("否", Order(2).通知财务部开单无经销价产品);
    }

    [Fact]
    public void ReplenishmentRequestKeepsItsRows()
    {
        Seed(3, o => o.是否申请补料 = "发起补砖申请", new Sale_ZTOrder_BZSQB { ProjectNum = 1, MaterialNum = "M1", 申请补料数量 = 3 });

        OrderCreator.CreateOrder(3, "补砖申请");

        Assert.Single(Rows<Sale_ZTOrder_BZSQB>(3));
        Assert.Equal("是", Order(3).当前开单完成);
    }

    [Fact]
    public void RejectedBillingIsRethrownAndLogged()
    {
        Seed(4, null,
            new Sale_ZTOrder_Line { ProjectNum = 1, MaterialNum = "M1", 设计数量 = 10, 已开单数量 = 0, 行折扣扣减 = 0 },
            new Sale_ZTOrder_CurrentLine { ProjectNum = 1, MaterialNum = "M4", Qty = 4, 经销价 = 20, 行折扣扣减 = 0 });

        // Deleting the log means any matching Error entry read below can only come from this call.
        File.Delete("OutLog.xml");
        var ex = Assert.Throws<Exception>(() => OrderCreator.CreateOrder(4, "经销商开单"));

        // M4 has no design line, so CreateOrder throws and the same message must appear in an
        // Error entry's message attribute.
        Assert.Contains(XDocument.Load("OutLog.xml").Root.Elements("Error"), e => e.Attribute("message").Value.Contains(ex.Message));
    }

    /// <summary>
    /// Each case changes one thing in a task that would otherwise bill M1 at discount 0 and must end
    /// with no bill, its current lines kept, the order marked 否 and no replenishment rows.
    /// </summary>
    [Theory]
    [InlineData(10, "流程已走纸质开单")]
    [InlineData(11, "订单类型错误")]
    [InlineData(12, "物料 M9 开单错误：非展厅设计物料")]
    [InlineData(13, "开单错误：无经销价物料")]
    [InlineData(14, "行折扣扣减为空")]
    [InlineData(15, "同一物料不能有不同的折扣")]
    [InlineData(16, "物料 M1 折扣 0 需求数量错误")]
    [InlineData(17, "物料 M1 需求数量错误")]
    [InlineData(18, null)]
    [InlineData(19, "有经销价，应由经销商自行开单")]
    [InlineData(20, "补砖申请和开单不能同时进行")]
    [InlineData(21, "IN_KUNNR")]
    [InlineData(22, "物料 M1 开单错误：非展厅设计物料")]
    public void RejectionKeepsTheCurrentLines(int task, string message)
    {
        // Baseline: M1 is designed twice (10 at discount 0, 10 at discount 5), and 8 are billed at
        // discount 0, which would pass.
        var line = new Sale_ZTOrder_Line { ProjectNum = 1, MaterialNum = "M1", 设计数量 = 10, 已开单数量 = 0, 行折扣扣减 = 0 };
        var other = new Sale_ZTOrder_Line { ProjectNum = 2, MaterialNum = "M1", 设计数量 = 10, 已开单数量 = 0, 行折扣扣减 = 5 };
        var current = new Sale_ZTOrder_CurrentLine { ProjectNum = 1, MaterialNum = "M1", Qty = 8, 经销价 = 20, 行折扣扣减 = 0 };
        var rows = new List<object> { line, other, current };
        string state = "经销商开单";
        Action<Sale_ZTOrder> order = null;
        switch (task)
        {
            case 10: order = o => o.流程状态 = "已走纸质开单"; break;
            case 11: order = o => o.SalesDocumentType = "ZOR"; break;
            case 12: current.MaterialNum = "M9"; break;
            case 13: current.经销价 = null; break;
            case 14: current.行折扣扣减 = null; break;
            // A second current line of M1 at discount 5 gives one material two discounts in one
            // bill.
            case 15: rows.Add(new Sale_ZTOrder_CurrentLine { ProjectNum = 2, MaterialNum = "M1", Qty = 1, 经销价 = 20, 行折扣扣减 = 5 }); break;
            // At discount 0, 3 already billed plus 8 is 11, more than the 10 designed.
            case 16: line.已开单数量 = 3; break;
            // Across both discounts, 0 + 13 + 8 is 21, more than the 20 designed for M1.
            case 17: other.已开单数量 = 13; break;
            // The finance flag under the dealer state throws nothing, yet the bill must still not
            // be made.
            case 18: order = o => o.通知财务部开单无经销价产品 = "是"; break;
            case 19: order = o => o.通知财务部开单无经销价产品 = "是"; state = "财务部开单无经销价物料"; break;
            case 20: order = o => o.是否申请补料 = "发起补砖申请"; rows.Add(new Sale_ZTOrder_BZSQB { ProjectNum = 1, MaterialNum = "M1" }); break;
            case 21: order = o => o.CustomerNum = ""; break;
            // Discount 3 matches no design line of M1.
            case 22: current.行折扣扣减 = 3; break;
        }
        Seed(task, order, rows.ToArray());

        if (message == null) OrderCreator.CreateOrder(task, state);
        else Assert.Contains(message, Assert.Throws<Exception>(() => OrderCreator.CreateOrder(task, state)).Message);

        // The kept count includes the extra current line that case 15 adds.
        Assert.Equal(rows.OfType<Sale_ZTOrder_CurrentLine>().Count(), Rows<Sale_ZTOrder_CurrentLine>(task).Count);
        Assert.Equal("否", Order(task).当前开单完成);
        Assert.Empty(Rows<Sale_ZTOrder_Bill>(task));
        Assert.Empty(Rows<Sale_ZTOrder_BZSQB>(task));
        // Case 20 seeds the replenishment flag, so this checks that the rejection resets it.
        Assert.NotEqual("发起补砖申请", Order(task).是否申请补料);
    }

    [Fact]
    public void MaterialOverbilledAcrossDiscountsPassesForTheTrialOrder()
    {
        // These are the same figures as case 17 (21 against 20 designed), but with this SN the
        // bill is expected to succeed.
        Seed(30, o => o.SN = "ZTZX1712000010",
            new Sale_ZTOrder_Line { ProjectNum = 1, MaterialNum = "M1", 设计数量 = 10, 已开单数量 = 0, 行折扣扣减 = 0 },
            new Sale_ZTOrder_Line { ProjectNum = 2, MaterialNum = "M1", 设计数量 = 10, 已开单数量 = 13, 行折扣扣减 = 5 },
            new Sale_ZTOrder_CurrentLine { ProjectNum = 1, MaterialNum = "M1", Qty = 8, 经销价 = 20, 行折扣扣减 = 0 });

        OrderCreator.CreateOrder(30, "经销商开单");

        Assert.Single(Rows<Sale_ZTOrder_Bill>(30));
    }

    [Fact]
    public void ReplenishmentWithoutMaterialIsLoggedAndWithdrawn()
    {
        // A replenishment row with a blank material must be logged, its flag reset to 否 and its
        // rows deleted.
        Seed(31, o => o.是否申请补料 = "发起补砖申请", new Sale_ZTOrder_BZSQB { ProjectNum = 1, MaterialNum = "" });
        File.Delete("OutLog.xml");

        Assert.Throws<Exception>(() => OrderCreator.CreateOrder(31, "补砖申请"));

        Assert.Contains(XDocument.Load("OutLog.xml").Root.Elements("Error"), e => e.Attribute("message").Value.Contains("补砖申请表无物料行"));
        Assert.Equal("否", Order(31).是否申请补料);
        Assert.Empty(Rows<Sale_ZTOrder_BZSQB>(31));
    }

    [Fact]
    public void FailedRecordAfterSapOrderReachesTheCaller()
    {
        Seed(35, null,
            new Sale_ZTOrder_Line { ProjectNum = 1, MaterialNum = "M1", 设计数量 = 10, 已开单数量 = 0, 行折扣扣减 = 0 },
            new Sale_ZTOrder_CurrentLine { ProjectNum = 1, MaterialNum = "M1", Qty = 4, 经销价 = 20, 行折扣扣减 = 0 });
        // NOT VALID skips checking existing rows, so only inserting this task's bill fails, after
        // SAP has already created the order.
        Db.Execute("alter table dbo.Sale_ZTOrder_Bills add constraint no_task_35 check (TaskID <> 35) not valid");
        try
        {
            Assert.ThrowsAny<Exception>(() => OrderCreator.CreateOrder(35, "经销商开单"));
        }
        finally
        {
            // The constraint is dropped even when the assert fails, so it cannot block later tests
            // or reruns.
            Db.Execute("alter table dbo.Sale_ZTOrder_Bills drop constraint no_task_35");
        }
        // The header still holds the SAP document number, so that number is not lost when
        // recording the bill fails.
        Assert.False(string.IsNullOrWhiteSpace(Order(35).SalesDocument));
    }

    [Fact]
    public void LoneBlankCurrentLineIsCleared()
    {
        // A single current line with a blank material is cleared and the order marked done, with
        // no exception.
        Seed(32, null, new Sale_ZTOrder_CurrentLine { ProjectNum = 1, MaterialNum = " " });

        OrderCreator.CreateOrder(32, "经销商开单");

        Assert.Empty(Rows<Sale_ZTOrder_CurrentLine>(32));
        Assert.Equal("是", Order(32).当前开单完成);
    }

    [Fact]
    public void BilledQuantityFillsDesignedRowsInOrder()
    {
        Seed(33, null,
            new Sale_ZTOrder_Line { ProjectNum = 1, MaterialNum = "M1", 设计数量 = 10, 已开单数量 = 0, 行折扣扣减 = 0 },
            new Sale_ZTOrder_Line { ProjectNum = 2, MaterialNum = "M1", 设计数量 = 20, 已开单数量 = 0, 行折扣扣减 = 0 },
            new Sale_ZTOrder_CurrentLine { ProjectNum = 1, MaterialNum = "M1", Qty = 25, 经销价 = 20, 行折扣扣减 = 0 });

        OrderCreator.CreateOrder(33, "经销商开单");

        // 25 fills the design lines in ProjectNum order: 10 on the first (its full design), and
        // the remaining 15 on the second.
        Assert.Equal(new int?[] { 10, 15 }, Rows<Sale_ZTOrder_Line>(33).Select(l => l.已开单数量));
    }

    [Fact]
    public void SecondBillOfATaskIsNumberedTwo()
    {
        var current = new Sale_ZTOrder_CurrentLine { ProjectNum = 1, MaterialNum = "M1", Qty = 2, 经销价 = 20, 行折扣扣减 = 0 };
        Seed(34, null, new Sale_ZTOrder_Line { ProjectNum = 1, MaterialNum = "M1", 设计数量 = 10, 已开单数量 = 0, 行折扣扣减 = 0 }, current);
        OrderCreator.CreateOrder(34, "经销商开单");
        // The first call deletes the current lines, so the same line is inserted again under a new
        // Id; 2 + 2 billed stays within the 10 designed.
        Db.Insert(current);

        OrderCreator.CreateOrder(34, "经销商开单");

        Assert.Equal(new[] { 1, 2 }, Rows<Sale_ZTOrder_Bill>(34).Select(b => b.BillingNum));
    }
}
