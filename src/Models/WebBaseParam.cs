using System;
using WebBaseClass.PetaPoco;
namespace ZTOrderToSAP.Models
{
    /// <summary>
    /// ZT订单推送SAP
    /// </summary>
    [TableName("Sale_ZTOrder")]
    [PrimaryKey("Id")]
    public class Sale_ZTOrder
    {
        /// <summary>
        /// 单据ID
        /// </summary>
        [Column]
        public Int32 Id { get; set; }
        /// <summary>
        /// OA班子任务ID
        /// </summary>
        [Column]
        public Int32 TaskID { get; set; }
        /// <summary>
        /// T条线在系统实际订单号
        /// </summary>
        [Column]
        public String SN { get; set; }
        /// <summary>
        /// 流程状态
        /// </summary>
        [Column]
        public String 流程状态 { get; set; }
        /// <summary>
        /// 展厅地址
        /// </summary>
        [Column]
        public String 展厅地址_门牌 { get; set; }
        /// <summary>
        /// SAP返回给OA的销售订单号
        /// </summary>
        [Column]
        public String SalesDocument { get; set; }
        /// <summary>
        /// SAP用户账号，由OA传过来
        /// </summary>
        [Column]
        public String UserAccount { get; set; }
        /// <summary>
        /// 转单类型
        /// </summary>
        [Column]
        public String TurnOrderType { get; set; }
        /// <summary>
        /// 账期
        /// </summary>
        [Column]
        public String CreditPeriod { get; set; }
        /// <summary>
        /// 客户编码
        /// </summary>
        [Column]
        public String CustomerNum { get; set; }
        /// <summary>
        /// 销售组织
        /// </summary>
        [Column]
        public String SalesOrg { get; set; }
        /// <summary>
        /// 分销渠道
        /// </summary>
        [Column]
        public String DistributionChannel { get; set; }
        /// <summary>
        /// 产品组
        /// </summary>
        [Column]
        public String ProductGroup { get; set; }
        /// <summary>
        /// 营销部门
        /// </summary>
        [Column]
        public String SalesDepartment { get; set; }
        /// <summary>
        /// 销售小组
        /// </summary>
        [Column]
        public String SalesGroup { get; set; }
        /// <summary>
        /// 加工方式代码
        /// </summary>
        [Column]
        public String PayCode { get; set; }
        /// <summary>
        /// 订单内码
        /// </summary>
        [Column]
        public String OrderCode { get; set; }
        /// <summary>
        /// 销售类型
        /// </summary>
        [Column]
        public String SalesDocumentType { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        [Column]
        public String SDVoucherCurrency { get; set; }
        /// <summary>
        /// 付款人
        /// </summary>
        [Column]
        public String Payer { get; set; }
        /// <summary>
        /// 客户
        /// </summary>
        [Column]
        public String BilltoParty { get; set; }
        /// <summary>
        /// 收货人
        /// </summary>
        [Column]
        public String Consignee { get; set; }
        /// <summary>
        /// 交货日期
        /// </summary>
        [Column]
        public DateTime? DeliveryDate { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        [Column]
        public String Phone { get; set; }
        /// <summary>
        /// 下单人
        /// </summary>
        [Column]
        public String Salemen { get; set; }
        /// <summary>
        /// 送货城市
        /// </summary>
        [Column]
        public String City { get; set; }
        /// <summary>
        /// 送货详细地址
        /// </summary>
        [Column]
        public String Address { get; set; }
        /// <summary>
        /// 其它需求
        /// </summary>
        [Column]
        public String OtherRequirements { get; set; }
        /// <summary>
        /// 订单类型
        /// </summary>
        [Column]
        public String OrderType { get; set; }
        /// <summary>
        /// 总价
        /// </summary>
        [Column]
        public Decimal? TotalPrice { get; set; }
        /// <summary>
        /// SAP返回的 返利账户余额
        /// </summary>
        [Column]
        public Decimal? SAPRebateAccount { get; set; }
        /// <summary>
        /// 本单用量
        /// </summary>
        [Column]
        public Decimal? RebateAccount { get; set; }
        /// <summary>
        /// 有无库存
        /// </summary>
        [Column]
        public String HasStock { get; set; }
        /// <summary>
        /// 有无合同
        /// </summary>
        [Column]
        public String HasContract { get; set; }
        /// <summary>
        /// 有无排产
        /// </summary>
        [Column]
        public String HasProductionScheduling { get; set; }
        /// <summary>
        /// 订单编号
        /// </summary>
        [Column]
        public String OrderNum { get; set; }
        /// <summary>
        /// Flag held as text, not bool, so it is compared as a string. Null is a state of its own,
        /// separate from any stored text. The property name is also the column name, so renaming it
        /// breaks the mapping.
        /// </summary>
        [Column]
        public String 是否所有物料已开单 { get; set; }
        /// <summary>
        /// Text flag for whether supplementary material has been requested. Same storage rules as
        /// 是否所有物料已开单: string comparison, and null kept apart from any value.
        /// </summary>
        [Column]
        public String 是否申请补料 { get; set; }
        /// <summary>
        /// Text flag for whether the supplementary-material request was approved. Stored separately
        /// from 是否申请补料, so the two can be set independently of each other.
        /// </summary>
        [Column]
        public String 是否同意补料 { get; set; }
        /// <summary>
        /// Header-level discount deduction, held as a whole number. Each line type carries its own
        /// 行折扣扣减, also Int32?, so header and line values live in separate columns and are not
        /// linked by this class.
        /// </summary>
        [Column]
        public Int32? 折扣扣减 { get; set; }
        /// <summary>
        /// Text flag for the current billing run. Null is a state distinct from any stored value.
        /// </summary>
        [Column]
        public String 当前开单完成 { get; set; }
        /// <summary>
        /// Text column whose name refers to products billed without a dealer price, which ties it
        /// to 经销价 being null on a line. It maps by property name like the other columns.
        /// </summary>
        [Column]
        public String 通知财务部开单无经销价产品 { get; set; }
    }
    /// <summary>
    /// ZT订单-订单行项目
    /// </summary>
    [TableName("Sale_ZTOrder_Lines")]
    [PrimaryKey("Id")]
    public class Sale_ZTOrder_Line
    {
        /// <summary>
        /// 单据ID
        /// </summary>
        [Column]
        public Int32 Id { get; set; }
        /// <summary>
        /// OA班子任务ID
        /// </summary>
        [Column]
        public Int32 TaskID { get; set; }
        /// <summary>
        /// 项目编号
        /// </summary>
        [Column]
        public Int32 ProjectNum { get; set; }
        /// <summary>
        /// 订单编号
        /// </summary>
        [Column]
        public Int32? OrderNum { get; set; }
        /// <summary>
        /// 物料编码
        /// </summary>
        [Column]
        public String MaterialNum { get; set; }
        /// <summary>
        /// 旧物料编码
        /// </summary>
        [Column]
        public String OldMaterialNum { get; set; }
        /// <summary>
        /// 物料描述
        /// </summary>
        [Column]
        public String MaterialDescription { get; set; }
        /// <summary>
        /// 规格
        /// </summary>
        [Column]
        public String Spec { get; set; }
        /// <summary>
        /// 批次
        /// </summary>
        [Column]
        public String Batch { get; set; }
        /// <summary>
        /// 价格级别中文
        /// </summary>
        [Column]
        public String PriceType { get; set; }
        /// <summary>
        /// 价格级别对应的SAP要求的参数
        /// </summary>
        [Column]
        public String PriceSAPType { get; set; }
        /// <summary>
        /// 价格
        /// </summary>
        [Column]
        public Decimal? Price { get; set; }
        /// <summary>
        /// 定价
        /// </summary>
        [Column]
        public String PriceTxt { get; set; }
        /// <summary>
        /// 工厂
        /// </summary>
        [Column]
        public String Factory { get; set; }
        /// <summary>
        /// 地址
        /// </summary>
        [Column]
        public String Address { get; set; }
        /// <summary>
        /// 限量余额
        /// </summary>
        [Column]
        public Decimal? AllowQty { get; set; }
        /// <summary>
        /// 需求量
        /// </summary>
        [Column]
        public Decimal? NeedQty { get; set; }
        /// <summary>
        /// 本单用量
        /// </summary>
        [Column]
        public Decimal? Qty { get; set; }
        /// <summary>
        /// 箱规
        /// </summary>
        [Column]
        public Int32? PackingQty { get; set; }
        /// <summary>
        /// 金额合计
        /// </summary>
        [Column]
        public Decimal? TotalQty { get; set; }
        /// <summary>
        /// 投资规模(㎡)
        /// </summary>
        [Column]
        public Single? SquareMeters { get; set; }
        /// <summary>
        /// 折后价
        /// </summary>
        [Column]
        public Decimal? RowPrice { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        [Column]
        public String Unit { get; set; }
        /// <summary>
        /// 合同数量记入SAP的后台文本中 每份销售订单单独有合同数量
        /// </summary>
        [Column]
        public Decimal? ContractQty { get; set; }
        /// <summary>
        /// Mapped by property name like every other [Column] here, so renaming this property also
        /// renames the database column PetaPoco reads and writes. The same property appears with
        /// the same type in Sale_ZTOrder_BillingLine and Sale_ZTOrder_CurrentLine; keep all three
        /// in step so a value copies between the line tables without conversion.
        /// </summary>
        [Column]
        public String ProjectType { get; set; }
        /// <summary>
        /// 物料等级
        /// </summary>
        [Column]
        public String MaterialLevel { get; set; }
        /// <summary>
        /// Design quantity in whole units. Unlike Qty, NeedQty and ContractQty, which are Decimal?,
        /// this is Int32?, so a fractional quantity taken from those fields must be rounded or
        /// truncated before it fits, for example 12.5 becomes 12 under a plain cast. Null means the
        /// database value is NULL, which is not the same as zero.
        /// </summary>
        [Column]
        public Int32? 设计数量 { get; set; }
        /// <summary>
        /// Quantity already billed, held as a whole number. Together with 设计数量 and 当前开单数 it tracks
        /// billing progress. Null is a separate state from 0, so sums and comparisons must handle
        /// it before doing arithmetic.
        /// </summary>
        [Column]
        public Int32? 已开单数量 { get; set; }
        /// <summary>
        /// Quantity being billed in the current run, as a whole number. Sale_ZTOrder_BillingLine
        /// and Sale_ZTOrder_CurrentLine declare a field of the same name and type, so the value
        /// carries across those tables unchanged.
        /// </summary>
        [Column]
        public Int32? 当前开单数 { get; set; }
        /// <summary>
        /// Free-text remark for supplementary material. It shares its name with 补料备注 on
        /// Sale_ZTOrder_BZSQB, and both are String, so text moves between the two without
        /// conversion.
        /// </summary>
        [Column]
        public String 补料备注 { get; set; }
        /// <summary>
        /// Design quantity as first recorded, kept as a separate column alongside 设计数量, so the two
        /// can differ. Int32?, with the same whole-number rule.
        /// </summary>
        [Column]
        public Int32? 原设计数量 { get; set; }
        /// <summary>
        /// Dealer price. It is Decimal?, while Price and RowPrice sit beside it as separate
        /// columns. Null marks a line with no dealer price; that is not the same as a price of
        /// zero.
        /// </summary>
        [Column]
        public Decimal? 经销价 { get; set; }
        /// <summary>
        /// 折扣扣减
        /// </summary>
        [Column]
        public Int32? 行折扣扣减 { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [Column]
        public String 备注 { get; set; }
        /// <summary>
        /// 订单编号(取T条线传的订单编号的后`2位)
        /// </summary>
        [Column]
        public String 销售凭证号 { get; set; }
        /// <summary>
        /// 订单明细用途
        /// </summary>
        [Column]
        public String 用途 { get; set; }
        /// <summary>
        /// 订单明细场景
        /// </summary>
        [Column]
        public String 场景 { get; set; }
    }
    /// <summary>
    /// ZT订单-开单信息
    /// </summary>
    [TableName("Sale_ZTOrder_Bills")]
    [PrimaryKey("Id")]
    public class Sale_ZTOrder_Bill
    {
        /// <summary>
        /// 单据ID
        /// </summary>
        [Column]
        public Int32 Id { get; set; }
        /// <summary>
        /// OA班子任务ID
        /// </summary>
        [Column]
        public Int32 TaskID { get; set; }
        /// <summary>
        /// 开单编号
        /// </summary>
        [Column]
        public Int32 BillingNum { get; set; }
        /// <summary>
        /// SAP返回给OA的销售订单号
        /// </summary>
        [Column]
        public String SalesDocument { get; set; }
        /// <summary>
        /// 开单日期
        /// </summary>
        [Column]
        public DateTime? BillingDate { get; set; }
        /// <summary>
        /// 开单总价
        /// </summary>
        [Column]
        public Decimal? TotalPrice { get; set; }
    }
    /// <summary>
    /// ZT订单-开单行信息
    /// </summary>
    [TableName("Sale_ZTOrder_BillingLines")]
    [PrimaryKey("Id")]
    public class Sale_ZTOrder_BillingLine
    {
        /// <summary>
        /// 单据ID
        /// </summary>
        [Column]
        public Int32 Id { get; set; }
        /// <summary>
        /// OA班子任务ID
        /// </summary>
        [Column]
        public Int32 TaskID { get; set; }
        /// <summary>
        /// 开单编号
        /// </summary>
        [Column]
        public Int32 BillingNum { get; set; }
        /// <summary>
        /// 项目编号
        /// </summary>
        [Column]
        public Int32 ProjectNum { get; set; }
        /// <summary>
        /// 订单编号
        /// </summary>
        [Column]
        public Int32? OrderNum { get; set; }
        /// <summary>
        /// 物料编码
        /// </summary>
        [Column]
        public String MaterialNum { get; set; }
        /// <summary>
        /// 旧物料编码
        /// </summary>
        [Column]
        public String OldMaterialNum { get; set; }
        /// <summary>
        /// 物料描述
        /// </summary>
        [Column]
        public String MaterialDescription { get; set; }
        /// <summary>
        /// 规格
        /// </summary>
        [Column]
        public String Spec { get; set; }
        /// <summary>
        /// 批次
        /// </summary>
        [Column]
        public String Batch { get; set; }
        /// <summary>
        /// 价格级别中文
        /// </summary>
        [Column]
        public String PriceType { get; set; }
        /// <summary>
        /// 价格级别对应的SAP要求的参数
        /// </summary>
        [Column]
        public String PriceSAPType { get; set; }
        /// <summary>
        /// 价格
        /// </summary>
        [Column]
        public Decimal? Price { get; set; }
        /// <summary>
        /// 定价
        /// </summary>
        [Column]
        public String PriceTxt { get; set; }
        /// <summary>
        /// 工厂
        /// </summary>
        [Column]
        public String Factory { get; set; }
        /// <summary>
        /// 地址
        /// </summary>
        [Column]
        public String Address { get; set; }
        /// <summary>
        /// 限量余额
        /// </summary>
        [Column]
        public Decimal? AllowQty { get; set; }
        /// <summary>
        /// 需求量
        /// </summary>
        [Column]
        public Decimal? NeedQty { get; set; }
        /// <summary>
        /// 本单用量
        /// </summary>
        [Column]
        public Decimal? Qty { get; set; }
        /// <summary>
        /// 箱规
        /// </summary>
        [Column]
        public Int32? PackingQty { get; set; }
        /// <summary>
        /// 金额合计
        /// </summary>
        [Column]
        public Decimal? TotalQty { get; set; }
        /// <summary>
        /// 投资规模(㎡)
        /// </summary>
        [Column]
        public Single? SquareMeters { get; set; }
        /// <summary>
        /// 折后价
        /// </summary>
        [Column]
        public Decimal? RowPrice { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        [Column]
        public String Unit { get; set; }
        /// <summary>
        /// 合同数量记入SAP的后台文本中 每份销售订单单独有合同数量
        /// </summary>
        [Column]
        public Decimal? ContractQty { get; set; }
        /// <summary>
        /// Mirrors ProjectType on Sale_ZTOrder_Line with the same type. Keep the two identical so a
        /// line copies into a billing line field for field.
        /// </summary>
        [Column]
        public String ProjectType { get; set; }
        /// <summary>
        /// 物料等级
        /// </summary>
        [Column]
        public String MaterialLevel { get; set; }
        /// <summary>
        /// Same name and Int32? type as 设计数量 on Sale_ZTOrder_Line, so the value is stored exactly
        /// as it was on the order line.
        /// </summary>
        [Column]
        public Int32? 设计数量 { get; set; }
        /// <summary>
        /// Mirrors 已开单数量 on the order line as a whole number. Null is a separate state from zero.
        /// </summary>
        [Column]
        public Int32? 已开单数量 { get; set; }
        /// <summary>
        /// Mirrors 当前开单数 on the order line, with the same Int32? type.
        /// </summary>
        [Column]
        public Int32? 当前开单数 { get; set; }
        /// <summary>
        /// Mirrors 补料备注 on the order line, as free text.
        /// </summary>
        [Column]
        public String 补料备注 { get; set; }
        /// <summary>
        /// Mirrors 原设计数量 on the order line, with the same Int32? type.
        /// </summary>
        [Column]
        public Int32? 原设计数量 { get; set; }
        /// <summary>
        /// Mirrors 经销价 on the order line as Decimal?. Null means no dealer price, which differs
        /// from a price of zero.
        /// </summary>
        [Column]
        public Decimal? 经销价 { get; set; }
        /// <summary>
        /// 折扣扣减
        /// </summary>
        [Column]
        public Int32? 行折扣扣减 { get; set; }
    }
    /// <summary>
    /// ZT订单-申请补料表
    /// </summary>
    [TableName("Sale_ZTOrder_BZSQB")]
    [PrimaryKey("Id")]
    public class Sale_ZTOrder_BZSQB
    {
        /// <summary>
        /// 单据ID
        /// </summary>
        [Column]
        public Int32 Id { get; set; }
        /// <summary>
        /// OA班子任务ID
        /// </summary>
        [Column]
        public Int32 TaskID { get; set; }
        /// <summary>
        /// 项目编号
        /// </summary>
        [Column]
        public Int32 ProjectNum { get; set; }
        /// <summary>
        /// 物料编码
        /// </summary>
        [Column]
        public String MaterialNum { get; set; }
        /// <summary>
        /// 旧物料编码
        /// </summary>
        [Column]
        public String OldMaterialNum { get; set; }
        /// <summary>
        /// 物料描述
        /// </summary>
        [Column]
        public String MaterialDescription { get; set; }
        /// <summary>
        /// 规格
        /// </summary>
        [Column]
        public String Spec { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        [Column]
        public String Unit { get; set; }
        /// <summary>
        /// Requested supplementary quantity. It is Decimal?, while the design and billed quantities
        /// on the line tables are Int32?, so moving a value from here into those fields needs an
        /// explicit conversion that drops any fractional part.
        /// </summary>
        [Column]
        public Decimal? 申请补料数量 { get; set; }
        /// <summary>
        /// Date of the request. Nullable, so a row may have no date recorded.
        /// </summary>
        [Column]
        public DateTime? 申请补料日期 { get; set; }
        /// <summary>
        /// Free-text remark. Same name and String type as 补料备注 on the line tables.
        /// </summary>
        [Column]
        public String 补料备注 { get; set; }
        /// <summary>
        /// Approval state held as text, not bool. Null is distinct from any stored value.
        /// </summary>
        [Column]
        public String 是否获批 { get; set; }
    }
    /// <summary>
    /// ZT订单-当前开单维度
    /// </summary>
    [TableName("Sale_ZTOrder_CurrentLines")]
    [PrimaryKey("Id")]
    public class Sale_ZTOrder_CurrentLine
    {
        /// <summary>
        /// 单据ID
        /// </summary>
        [Column]
        public Int32 Id { get; set; }
        /// <summary>
        /// OA班子任务ID
        /// </summary>
        [Column]
        public Int32 TaskID { get; set; }
        /// <summary>
        /// 项目编号
        /// </summary>
        [Column]
        public Int32 ProjectNum { get; set; }
        /// <summary>
        /// 订单编号
        /// </summary>
        [Column]
        public Int32? OrderNum { get; set; }
        /// <summary>
        /// 物料编码
        /// </summary>
        [Column]
        public String MaterialNum { get; set; }
        /// <summary>
        /// 旧物料编码
        /// </summary>
        [Column]
        public String OldMaterialNum { get; set; }
        /// <summary>
        /// 物料描述
        /// </summary>
        [Column]
        public String MaterialDescription { get; set; }
        /// <summary>
        /// 规格
        /// </summary>
        [Column]
        public String Spec { get; set; }
        /// <summary>
        /// 批次
        /// </summary>
        [Column]
        public String Batch { get; set; }
        /// <summary>
        /// 价格级别中文
        /// </summary>
        [Column]
        public String PriceType { get; set; }
        /// <summary>
        /// 价格级别对应的SAP要求的参数
        /// </summary>
        [Column]
        public String PriceSAPType { get; set; }
        /// <summary>
        /// 价格
        /// </summary>
        [Column]
        public Decimal? Price { get; set; }
        /// <summary>
        /// 定价
        /// </summary>
        [Column]
        public String PriceTxt { get; set; }
        /// <summary>
        /// 工厂
        /// </summary>
        [Column]
        public String Factory { get; set; }
        /// <summary>
        /// 地址
        /// </summary>
        [Column]
        public String Address { get; set; }
        /// <summary>
        /// 限量余额
        /// </summary>
        [Column]
        public Decimal? AllowQty { get; set; }
        /// <summary>
        /// 需求量
        /// </summary>
        [Column]
        public Decimal? NeedQty { get; set; }
        /// <summary>
        /// 本单用量
        /// </summary>
        [Column]
        public Decimal? Qty { get; set; }
        /// <summary>
        /// 箱规
        /// </summary>
        [Column]
        public Int32? PackingQty { get; set; }
        /// <summary>
        /// 金额合计
        /// </summary>
        [Column]
        public Decimal? TotalQty { get; set; }
        /// <summary>
        /// 投资规模(㎡)
        /// </summary>
        [Column]
        public Single? SquareMeters { get; set; }
        /// <summary>
        /// 折后价
        /// </summary>
        [Column]
        public Decimal? RowPrice { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        [Column]
        public String Unit { get; set; }
        /// <summary>
        /// 合同数量记入SAP的后台文本中 每份销售订单单独有合同数量
        /// </summary>
        [Column]
        public Decimal? ContractQty { get; set; }
        /// <summary>
        /// Same name and type as ProjectType on Sale_ZTOrder_Line and Sale_ZTOrder_BillingLine;
        /// change all three together.
        /// </summary>
        [Column]
        public String ProjectType { get; set; }
        /// <summary>
        /// 物料等级
        /// </summary>
        [Column]
        public String MaterialLevel { get; set; }
        /// <summary>
        /// Same Int32? field as 设计数量 on the other line tables, so the value copies across
        /// unchanged.
        /// </summary>
        [Column]
        public Int32? 设计数量 { get; set; }
        /// <summary>
        /// Same Int32? field as 已开单数量 on the other line tables.
        /// </summary>
        [Column]
        public Int32? 已开单数量 { get; set; }
        /// <summary>
        /// Same Int32? field as 当前开单数 on the other line tables.
        /// </summary>
        [Column]
        public Int32? 当前开单数 { get; set; }
        /// <summary>
        /// Same String field as 补料备注 on the other line tables.
        /// </summary>
        [Column]
        public String 补料备注 { get; set; }
        /// <summary>
        /// Same Int32? field as 原设计数量 on the other line tables.
        /// </summary>
        [Column]
        public Int32? 原设计数量 { get; set; }
        /// <summary>
        /// Same Decimal? field as 经销价 on the other line tables. Null is kept distinct from zero.
        /// </summary>
        [Column]
        public Decimal? 经销价 { get; set; }
        /// <summary>
        /// 折扣扣减
        /// </summary>
        [Column]
        public Int32? 行折扣扣减 { get; set; }
    }
}
