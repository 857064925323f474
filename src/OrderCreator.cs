/*
 * Turns one task's current order lines into an SAP sales order over RFC, then records a bill and
 * adds the billed quantities to the designed order lines. CreateOrder reads the order, its
 * designed lines and its current lines through one shared static connection. It validates them,
 * sends one item per nonzero line to ZSD_CREATEORDER_ZZJ, and on success inserts bill rows and
 * updates line totals. The blnInit flag then decides in finally whether current lines are deleted
 * and whether the order is marked complete. Errors go to the GlbData XML log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WebBaseClass.PetaPoco;
using SAP.Middleware.Connector;

namespace ZTOrderToSAP
{
    public class OrderCreator
    {
        /// <summary>
        /// One connection object, built once when the class is first used, is shared by every
        /// CreateOrder call. Its connection string comes from the EPDB_CONNECTION environment
        /// variable.
        /// </summary>
        static WebBaseClass.PetaPoco.Database database = WebBaseClass.Db_Operation.GetConnection(Environment.GetEnvironmentVariable("EPDB_CONNECTION"), WebBaseClass.Db_Operation.DbType.SqlServer);
        /// <summary>
        /// Builds a new parameter set on each call. The password is read from the SAP_RFC_PASSWORD
        /// environment variable.
        /// </summary>
        public static RfcConfigParameters GetRfcConfigParameters()
        {
            RfcConfigParameters parms = new RfcConfigParameters();
            parms.Add(RfcConfigParameters.Name, "PRD");
            parms.Add(RfcConfigParameters.AppServerHost, "192.168.21.222");
            parms.Add(RfcConfigParameters.SystemNumber, "00");
            parms.Add(RfcConfigParameters.User, "rfcuser");
            parms.Add(RfcConfigParameters.Password, Environment.GetEnvironmentVariable("SAP_RFC_PASSWORD"));
            parms.Add(RfcConfigParameters.Client, "800");
            parms.Add(RfcConfigParameters.Language, "zh");
            parms.Add(RfcConfigParameters.PoolSize, "5");
            parms.Add(RfcConfigParameters.MaxPoolSize, "20");
            parms.Add(RfcConfigParameters.IdleTimeout, "30");
            return parms;
        }

        /// <summary>
        /// Expects TaskID to match an order row, because order is used without a null check both
        /// here and in finally. str流程状态 selects the finance-department path when it equals
        /// 财务部开单无经销价物料.
        /// </summary>
        public static void CreateOrder(int TaskID, string str流程状态)
        {
            var order = database.SingleOrDefault<Models.Sale_ZTOrder>("select *  from dbo.Sale_ZTOrder where TaskID=@0", TaskID);
            var OrderLines = database.Fetch<Models.Sale_ZTOrder_Line>("select * from dbo.Sale_ZTOrder_Lines where TaskID=@0 order by ProjectNum asc", TaskID);
            var CurrentOrderLines = database.Fetch<Models.Sale_ZTOrder_CurrentLine>("select * from dbo.Sale_ZTOrder_CurrentLines where TaskID=@0 order by ProjectNum asc", TaskID);
            // blnInit starts true only when the task has no current lines. A true value at finally
            // deletes the current lines and sets 当前开单完成 to 是. A false value keeps them and sets it
            // to 否.
            bool blnInit = true; if (CurrentOrderLines.Count > 0) blnInit = false;
            try
            {
                if (order.流程状态 == "已走纸质开单")
                {
                    throw new Exception("流程已走纸质开单，不能再在 EP 上处理开单。");
                }
                else
                {
                    if (order.是否申请补料 == "发起补砖申请")
                    {
                        // A supplement request may go ahead only if there are no current lines or
                        // just one line with a blank MaterialNum. Otherwise the request is
                        // withdrawn and saved as 否 in finally.
                        if (CurrentOrderLines.Count != 0)
                        {
                            if (!(CurrentOrderLines.Count == 1 && String.IsNullOrWhiteSpace(CurrentOrderLines[0].MaterialNum)))
                            {
                                order.是否申请补料 = "否";
                                throw new Exception("补砖申请和开单不能同时进行，请先删除当前开单行，再提交。");
                            }
                        }
                    }

                    // A single blank line counts as "nothing to bill". The return still runs
                    // finally, which clears the lines and marks the order complete.
                    if (CurrentOrderLines.Count == 1 && String.IsNullOrWhiteSpace(CurrentOrderLines[0].MaterialNum))
                    {
                        blnInit = true;
                        return;
                    }

                    if (order.是否申请补料 != "发起补砖申请")
                    {
                        if (order.SalesDocumentType != "ZZJ")
                        {
                            throw new Exception("订单类型错误。");
                        }
                        // For an order flagged to finance, a call from any other flow state leaves
                        // the current lines in place and marks the order not complete. Under the
                        // finance state, any line that has a nonzero 经销价 is rejected.
                        if (order.通知财务部开单无经销价产品 == "是")
                        {
                            if (str流程状态 != "财务部开单无经销价物料")
                            {
                                blnInit = false;
                                return;
                            }
                            foreach (var v in CurrentOrderLines)
                            {
                                if ((v.经销价 != null) && (v.经销价 != 0.00M))
                                {
                                    blnInit = false;
                                    throw new Exception("物料 " + v.MaterialNum + " 有经销价，应由经销商自行开单，不应通知财务部开单。");
                                }
                            }
                        }
                        // Compares every current line with every other line of the same material.
                        // Two lines for one material with discounts of 5 and 3 make the text forms
                        // differ, so the whole call fails.
                        foreach (var v in CurrentOrderLines)
                        {
                            string str产品 = v.MaterialNum;
                            string str行折扣扣减 = v.行折扣扣减.ToString();
                            bool blnError = false;
                            foreach (var vv in CurrentOrderLines)
                            {
                                if (vv.MaterialNum == str产品 && vv.行折扣扣减.ToString() != str行折扣扣减)
                                {
                                    blnError = true;
                                    break;
                                }
                            }
                            if (blnError)
                            {
                                throw new Exception("物料 " + v.MaterialNum + " 开单错误：在一个订单里面，同一物料不能有不同的折扣。");
                            }
                        }
                        // 当前开单数 is rebuilt in memory from the current lines on each call. It is
                        // never read back from the database.
                        foreach (var v in OrderLines) { v.当前开单数 = 0; }
                        foreach (var v in CurrentOrderLines)
                        {
                            bool blnFind = false;
                            foreach (var vv in OrderLines)
                            {
                                if (vv.MaterialNum == v.MaterialNum && (v.行折扣扣减 == null || vv.行折扣扣减 == v.行折扣扣减))
                                {
                                    blnFind = true;
                                    // Only the first designed row with the same material and
                                    // discount receives the quantity; a discount that no designed
                                    // row of the material has is not a designed material, and an
                                    // empty one is rejected below.
                                    if (vv.行折扣扣减 == v.行折扣扣减)
                                    {
                                        vv.当前开单数 += Convert.ToInt32(v.Qty);
                                        vv.PackingQty = v.PackingQty;
                                        break;
                                    }
                                }
                            }
                            if (!blnFind)
                            {
                                throw new Exception("物料 " + v.MaterialNum + " 开单错误：非展厅设计物料。");
                            }
                            else
                            {
                                if ((v.经销价 == null || v.经销价 == 0.00M) && str流程状态 != "财务部开单无经销价物料")
                                {
                                    throw new Exception("物料 " + v.MaterialNum + " 开单错误：无经销价物料。注：对于“无经销价”物料，经销商要知会财务部，由财务部开单。请删除无经销价的物料行，然后重新执行开单。");
                                }
                                if (v.行折扣扣减 == null)
                                {
                                    throw new Exception("物料 " + v.MaterialNum + " 开单错误：行折扣扣减为空。");
                                }
                            }
                        }
                        // Per material and discount, the quantities already billed plus the new
                        // quantity must not exceed the designed total. For example, matching rows
                        // designed 10 and 6, billed 8 and 0, with 9 new on the first row: 8 + 0 +
                        // 9 − 16 = 1 > 0, so the call throws.
                        foreach (var v in OrderLines) //再次循环检查开单数，开单数不能大于设计数量
                        {
                            if (v.当前开单数 > 0)
                            {
                                string str产品 = v.MaterialNum;
                                string str行折扣扣减 = v.行折扣扣减.ToString();
                                int intSumQty = 0;
                                int intDesignQty = 0;
                                foreach (var vv in OrderLines)
                                {
                                    if (vv.MaterialNum == str产品 && vv.行折扣扣减.ToString() == str行折扣扣减)
                                    {
                                        // An empty 已开单数量 counts as 0; .Value throws if 设计数量 is
                                        // null on any matching row.
                                        intSumQty += vv.已开单数量 ?? 0;
                                        intDesignQty += vv.设计数量.Value;
                                    }
                                }
                                if ((intSumQty + v.当前开单数 - intDesignQty) > 0)
                                {
                                    throw new Exception("物料 " + v.MaterialNum + " 折扣 " + v.行折扣扣减.ToString() + " 需求数量错误：开单数量大于设计数量。");
                                }
                            }

                        }
                        // The same limit applied per material across all discounts. Each row adds
                        // only its own 当前开单数 to the shared totals. The check is skipped for the
                        // single order SN named in the condition.
                        foreach (var v in OrderLines) //再次循环检查开单数，开单数不能大于设计数量
                        {
                            if (v.当前开单数 > 0)
                            {
                                string str产品 = v.MaterialNum;
                                int intSumQty = 0;
                                int intDesignQty = 0;
                                foreach (var vv in OrderLines)
                                {
                                    if (vv.MaterialNum == str产品)
                                    {
                                        intSumQty += vv.已开单数量 ?? 0;
                                        intDesignQty += vv.设计数量.Value;
                                    }
                                }
                                if ((intSumQty + v.当前开单数 - intDesignQty) > 0
                                    && order.SN != "ZTZX1712000010") //ZTZX1712000010:实验订单，同一物料有不同折扣
                                {
                                    throw new Exception("物料 " + v.MaterialNum + " 需求数量错误：开单数量大于设计数量。");
                                }
                            }

                        }
                        // The bill number is the highest existing BillingNum plus one, or 1 for
                        // the first bill. With bills 1 and 2 already saved, intSN is 3 and
                        // orderCode is the order SN followed by "-3".
                        int? intInitNum = database.ExecuteScalar<int?>("select top 1 BillingNum from dbo.Sale_ZTOrder_Bills where TaskID=@0 order by BillingNum desc", TaskID);
                        if (intInitNum == null) { intInitNum = 0; }
                        int intSN = (int)intInitNum + 1;
                        string orderCode = order.SN + "-" + intSN.ToString();
                        string saleDocument = "";
                        // The destination and repository come from the RFC parameters built above.
                        // The same rfcRep supplies the item structure and the fallback lookup
                        // function further down.
                        RfcDestination rfcDes = RfcDestinationManager.GetDestination(GetRfcConfigParameters());
                        RfcRepository rfcRep = rfcDes.Repository;
                        IRfcFunction remoteFun = rfcRep.CreateFunction("ZSD_CREATEORDER_ZZJ");
                        IRfcTable inputRFCTable = remoteFun.GetTable("OUT_VBAP");
                        remoteFun.SetValue("IN_KUNNR", order.CustomerNum);
                        remoteFun.SetValue("IN_AUART", order.SalesDocumentType);
                        remoteFun.SetValue("IN_VKORG", order.SalesOrg);
                        remoteFun.SetValue("IN_VTWEG", order.DistributionChannel);
                        remoteFun.SetValue("IN_SPART", order.ProductGroup);
                        remoteFun.SetValue("IN_VKBUR", order.SalesDepartment);
                        remoteFun.SetValue("IN_VKGRP", order.SalesGroup);
                        remoteFun.SetValue("IN_ZTERM", order.PayCode);
                        // A blank OrderCode makes the customer reference today's date in yyyyMMdd
                        // form.
                        if (string.IsNullOrWhiteSpace(order.OrderCode))
                        {
                            remoteFun.SetValue("IN_BSTKD", DateTime.Today.ToString("yyyyMMdd"));
                        }
                        else
                        {
                            remoteFun.SetValue("IN_BSTKD", order.OrderCode);
                        }
                        remoteFun.SetValue("IN_WAERK", order.SDVoucherCurrency);
                        remoteFun.SetValue("IN_SONGD", order.Consignee);
                        remoteFun.SetValue("IN_SHOUP", order.BilltoParty);
                        remoteFun.SetValue("IN_FUK", order.Payer);
                        // Appending "" turns RebateAccount into a string, and a null value becomes
                        // an empty string.
                        remoteFun.SetValue("IN_KBETR", order.RebateAccount + ""); //返点金额
                        int MaterialSN = 0;   //行索引
                        foreach (var v in CurrentOrderLines)
                        {
                            // Items with zero quantity are skipped. The rest get positions 10, 20,
                            // 30 and so on.
                            if (v.Qty == 0.00M) continue;
                            MaterialSN += 10;
                            IRfcStructure MaterialRow = rfcRep.GetStructureMetadata("ZSD_VBAP_ZZJ").CreateStructure();
                            MaterialRow.SetValue("POSNR", MaterialSN);  //行索引
                            MaterialRow.SetValue("MATNR", v.MaterialNum);
                            // With a discount of 3.5, KBETR is 3.5 × −1 × 10 = −35.
                            MaterialRow.SetValue("KBETR", (v.行折扣扣减 * -1 * 10));  //减去折扣金额，一次扩大10倍，但在SAP中要按1/10进行缩小
                            // Each item text carries orderCode. The fallback lookup below searches
                            // for this code to find an order SAP created without returning its
                            // number.
                            MaterialRow.SetValue("ZPTEXT", "展厅：" + order.展厅地址_门牌 + ", " + v.PriceTxt + ", 展厅装修单号：" + orderCode);
                            MaterialRow.SetValue("ZJGLX", v.PriceSAPType);
                            MaterialRow.SetValue("WERKS", v.Factory); //工厂            
                            MaterialRow.SetValue("KWMENG", v.Qty); //订单数量
                            MaterialRow.SetValue("CHARG", v.Batch); //批次
                            MaterialRow.SetValue("LGORT", v.Address); //库存地点
                        // The dealer-price condition is sent only for items whose PriceType is not
                        // 经销价.
                        if (v.PriceType != "经销价")
                        {
                            MaterialRow.SetValue("KBETR_ZZJ", v.经销价);
                        }
                        inputRFCTable.Insert(MaterialRow);
                        }
                    // If no item had a quantity, SAP is never called. Because blnInit was set
                    // false while current lines existed, finally keeps those lines and marks the
                    // order incomplete.
                    if (MaterialSN == 0)
                    {
                        return;
                    }
                    remoteFun.Invoke(rfcDes);
                    saleDocument = remoteFun.GetString("OUT_VBELN");
                    IRfcTable table = remoteFun.GetTable("LT_RETURN");
                    // An empty OUT_VBELN does not by itself mean failure. ZSDFUDPD lists the
                    // customer's documents from today, and the first one whose ZJGWB contains
                    // orderCode is taken as the created order.
                    if (string.IsNullOrWhiteSpace(saleDocument))
                    {
                        //检查SAP是否已生成订单（SAP如果开单后，被WS创建中断，则已创建的SAP行会被自动撤出）
                        DateTime today = DateTime.Today;
                        IRfcFunction fun = rfcRep.CreateFunction("ZSDFUDPD");
                        fun.SetValue("IN_KUNNR", order.CustomerNum);
                        fun.SetValue("IN_EXAMINE", "True");
                        fun.SetValue("IN_ERDAT_LOW", today);
                        fun.SetValue("IN_ERDAT_HIGH", today);
                        fun.Invoke(rfcDes);
                        IRfcTable dtSO = fun.GetTable("OUT_DPD");
                        string SOfromSAP = "";
                        foreach (var row in dtSO)
                        {
                            if (row.GetString("ZJGWB").IndexOf(orderCode) != -1)
                            {
                                SOfromSAP = row.GetString("VBELN");
                                break;
                            }
                        }
                        string strMessage = "";
                        if (SOfromSAP != "")
                        {
                            saleDocument = SOfromSAP;
                            strMessage = "有错误发生，但销售订单已生成，请检查销售凭证：" + SOfromSAP + "。";
                        }
                        else
                        {
                            // If nothing is found, every LT_RETURN message that lacks 成功 is joined
                            // with carriage returns and thrown. The current lines are left for
                            // another attempt.
                            foreach (IRfcStructure r in table)
                            {
                                if (!r.GetValue("Message").ToString().Contains("成功"))
                                {
                                    strMessage += r.GetValue("Message").ToString() + "\r";
                                }
                            }
                            throw new Exception(strMessage);
                        }
                    }
                    // From here blnInit is true, so finally deletes the current lines and clears
                    // TotalPrice. The bill below is inserted first, so it still holds the order's
                    // TotalPrice.
                    if (!string.IsNullOrWhiteSpace(saleDocument))
                    {
                        //开单成功
                        blnInit = true;
                        //记录开单日志
                        order.SalesDocument = saleDocument;

                        Models.Sale_ZTOrder_Bill bill = new Models.Sale_ZTOrder_Bill();
                        bill.TaskID = TaskID;
                        bill.BillingNum = intSN;
                        bill.SalesDocument = saleDocument;
                        bill.BillingDate = DateTime.Today.Date;
                        bill.TotalPrice = order.TotalPrice;
                        database.Insert(bill);

                        MaterialSN = 0;
                        foreach (var v in CurrentOrderLines)
                        {
                            // Bill lines skip null or zero quantities and take ProjectNum 10, 20,
                            // and so on, under the same BillingNum as the header.
                            if ((v.Qty == 0.00M) || (v.Qty == null)) continue;
                            MaterialSN += 10;
                            Models.Sale_ZTOrder_BillingLine billLine = new Models.Sale_ZTOrder_BillingLine();
                            billLine.TaskID = TaskID;
                            billLine.BillingNum = bill.BillingNum;
                            billLine.ProjectNum = MaterialSN;
                            billLine.OrderNum = v.OrderNum;
                            billLine.MaterialNum = v.MaterialNum;
                            billLine.OldMaterialNum = v.OldMaterialNum;
                            billLine.MaterialDescription = v.MaterialDescription;
                            billLine.Spec = v.Spec;
                            billLine.Batch = v.Batch;
                            billLine.PriceType = v.PriceType;
                            billLine.PriceSAPType = v.PriceSAPType;
                            billLine.Price = v.Price;
                            billLine.PriceTxt = v.PriceTxt;
                            billLine.Factory = v.Factory;
                            billLine.Address = v.Address;
                            billLine.AllowQty = v.AllowQty;
                            billLine.NeedQty = v.NeedQty;
                            billLine.Qty = v.Qty;
                            billLine.PackingQty = v.PackingQty;
                            billLine.TotalQty = v.TotalQty;
                            billLine.SquareMeters = v.SquareMeters;
                            billLine.RowPrice = v.RowPrice;
                            billLine.Unit = v.Unit;
                            billLine.ContractQty = v.ContractQty;
                            billLine.ProjectType = v.ProjectType;
                            billLine.MaterialLevel = v.MaterialLevel;
                            billLine.设计数量 = v.设计数量;
                            billLine.已开单数量 = v.已开单数量 + Convert.ToInt32(v.Qty);
                            billLine.经销价 = v.经销价;
                            billLine.行折扣扣减 = v.行折扣扣减;
                            database.Insert(billLine);
                        }
                        //开单记录明细表中的“当前开单数”累加到订单明细表“已开商品数量”字段中
                        foreach (var v in OrderLines)
                        {
                            // Only designed rows that received the new quantity are processed
                            // here. Because of the break in the matching loop, that is the first
                            // row for each material and discount.
                            if (v.当前开单数 > 0) //v.当前开单数 >0 为本次开单数量；已转换为物料行
                            {
                                if (v.已开单数量 == null) v.已开单数量 = 0;
                                // A row billed for the first time has its display fields cleared.
                                // The appends below then start from empty strings.
                                if (v.已开单数量 == 0) //如果订单中物料行的“已开商品数量”为0，则
                                {
                                    v.销售凭证号 = "";
                                    v.Batch = "";
                                    v.Factory = "";
                                    v.Address = "";
                                    v.AllowQty = 0.00M;
                                    v.NeedQty = 0.00M;
                                    v.Qty = 0.00M;
                                    v.TotalQty = 0.00M;
                                    v.RowPrice = 0.00M;
                                }
                                int intRemainingQty = Convert.ToInt32(v.当前开单数);  //当前开单数量
                                // The new quantity fills matching rows in ProjectNum order, each
                                // up to its designed amount. For example, 12 new against rows
                                // designed 10 (billed 4) and 10 (billed 0) gives 6 to the first
                                // and 6 to the second.
                                foreach (var vv in OrderLines)
                                {
                                    if (intRemainingQty > 0) //一行一行遍历
                                    {
                                        if (vv.MaterialNum == v.MaterialNum && vv.行折扣扣减 == v.行折扣扣减)
                                        {
                                            //一行一行遍历开单数量
                                            if (vv.已开单数量 == null) vv.已开单数量 = 0;
                                            if (vv.已开单数量 < vv.设计数量)
                                            {
                                                //如果当前数量小于计划数量
                                                if (intRemainingQty <= (vv.设计数量 - vv.已开单数量))
                                                {
                                                    //将明细订单汇总到sap单据
                                                    vv.已开单数量 += intRemainingQty;
                                                    intRemainingQty = 0;
                                                }
                                                else
                                                {
                                                    intRemainingQty = intRemainingQty - Convert.ToInt32(vv.设计数量 - vv.已开单数量);
                                                    vv.已开单数量 = vv.设计数量;
                                                }
                                                // Each row that is filled is written at once. Row v
                                                // is written again below with its appended fields.
                                                database.Update(vv, vv.Id, new List<string>() { "已开单数量", "Batch", "Factory", "Address", "AllowQty", "NeedQty", "Qty", "TotalQty", "SquareMeters", "RowPrice", "销售凭证号" });

                                            }
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                // Any quantity left over after every matching row is full is added
                                // to the first row, so that row's billed total exceeds its design.
                                if (intRemainingQty > 0)
                                {
                                    v.已开单数量 += intRemainingQty; //如果当前开单数没有全部汇总到订单中的开单中
                                }
                                // Sales document numbers pile up as a comma-separated list, one
                                // entry per bill.
                                if (v.销售凭证号 == "") v.销售凭证号 = saleDocument; else v.销售凭证号 = v.销售凭证号 + ", " + saleDocument;

                                // Batch, factory and storage location are appended from every
                                // current line of the same material, whatever its discount.
                                foreach (var vv in CurrentOrderLines)
                                {
                                    if (vv.MaterialNum == v.MaterialNum)
                                    {
                                    if (v.Batch == "") v.Batch = vv.Batch; else v.Batch = v.Batch + ", " + vv.Batch;
                                    if (v.Factory == "") v.Factory = vv.Factory; else v.Factory = v.Factory + ", " + vv.Factory;
                                    if (v.Address == "") v.Address = vv.Address; else v.Address = v.Address + ", " + vv.Address;
                                    }
                                }
                                database.Update(v, v.Id, new List<string>() { "已开单数量", "Batch", "Factory", "Address", "AllowQty", "NeedQty", "Qty", "TotalQty", "SquareMeters", "RowPrice", "销售凭证号" });
                            }
                        }
                        //如果是财务部为无经销价物料开单，则更新订单的备注
                        if (order.通知财务部开单无经销价产品 == "是" && str流程状态 == "财务部开单无经销价物料")
                        {
                            // The note is added only to rows billed in this call. Resetting the
                            // flag to 否 is saved by the column list in finally.
                            foreach (var vv in OrderLines)
                            {
                                if (vv.当前开单数 > 0)
                                {
                                    if (vv.备注 == "") vv.备注 = "财务部开单无价格物料"; else vv.备注 += ", 财务部开单无价格物料";
                                    database.Update(vv, vv.Id, new List<string>() { "已开单数量", "Batch", "Factory", "Address", "AllowQty", "NeedQty", "Qty", "TotalQty", "SquareMeters", "RowPrice", "备注", "销售凭证号" });
                                }
                            }
                            order.通知财务部开单无经销价产品 = "否";
                        }
                    }
                    }
                    else
                    {
                        //补砖申请
                        try
                        {
                            // Only a row count is checked: at least one supplement row must have a
                            // non-blank MaterialNum. Any failure, including a database error,
                            // withdraws the request, saves it and rethrows.
                            int cntMatBZSQB = database.ExecuteScalar<int>("select count(*) from dbo.Sale_ZTOrder_BZSQB where TaskID = @0 and (MaterialNum is not null and MaterialNum <> N'')", TaskID);
                            if (cntMatBZSQB == 0)
                            {
                                throw new Exception("补砖申请表无物料行。");
                            }
                        }
                        catch (Exception ex)
                        {
                            order.是否申请补料 = "否";
                            database.Update(order, order.Id, new List<string> { "是否申请补料" });
                            blnInit = false;
                            throw ex;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, goes into the XML log before
                // the rethrow decision.
                GlbData.AddLog(ex.ToString(), GlbData.LogType.Error);
                // Errors raised while blnInit is true and the task had no current lines are only
                // logged; after SAP created the order the caller sees the error, while finally still
                // clears the current lines.
                if (!blnInit || CurrentOrderLines.Count > 0) throw ex;
            }
            finally
            {
                if (blnInit)
                {
                    database.Execute("delete from dbo.Sale_ZTOrder_CurrentLines where TaskID = @0", order.TaskID);
                    order.TotalPrice = null;
                }
                // Supplement rows are deleted unless a request is still active. This covers a
                // request withdrawn earlier in the same call.
                if (order.是否申请补料 != "发起补砖申请")
                {
                    database.Execute("delete from dbo.Sale_ZTOrder_BZSQB where TaskID = @0", order.TaskID);
                }
                if (blnInit) order.当前开单完成 = "是"; else order.当前开单完成 = "否";
                // Only the listed columns are written, 是否申请补料 among them, so a request withdrawn
                // in the check at the top is saved here.
                database.Update(order, order.Id, new List<string>() { "SalesDocument", "是否所有物料已开单", "TotalPrice", "当前开单完成", "通知财务部开单无经销价产品", "是否申请补料" });
            }
        }
    }
}
