/// 订单类---存储订单信息

public class OrderFormClass
{
   public int id { get; set; }
   public string  name { get; set; }
   public int requireCount { get; set; }
   public int totalCount { get; set; }
   public float rewardCount { get; set; }
   public enum OrderState
   {
      keshoumai,//完成还没领取
      buzu,//材料不足
        yiwancheng,//完成并领取了
   }

   public enum OrderTag
   {
       //新订单，高级订单，中级订单，初级订单
       xinren,
       gaoji,
       zhongji,
       chuji,
   }
   /// <summary>
   /// New orders start as buzu; the mediator casts random values 0 to 2 into this enum, covering
   /// all three states.
   /// </summary>
   public OrderState state = OrderState.buzu;
   public OrderTag tag;
}
