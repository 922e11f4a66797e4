namespace GlobalValues
{
    public class SHOP_PARAMETER
    {
		//必须为商品类型存储，Hash这里到读这是费的
		public enum TYPE_ENUM
		{
			/// <summary>
			/// Values start at 1 and match ItemDataType_ENUM for BACKPACKITEM and CHIP.
			/// </summary>
			BACKPACKITEM = 1,//背包道具
			CHIP = 2,//芯片
		}
    }
}
