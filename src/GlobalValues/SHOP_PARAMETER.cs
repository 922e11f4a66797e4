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

		//ShopData.ConditionList 每条的种类(第一格 "种类^参数"),目前只允许0和2
		public enum CONDITIONKIND_ENUM
		{
			NO_CONDITION   = 0,//没有条件
			HAD_REQUEST_OR = 2,//看过剧情, 格式 "2^A or B&C" (&全部要有, or有一个就好)
		}

		//条件参数的资料种类
		public enum DATA_KIND
		{
			AVGID = (int)CONDITIONKIND_ENUM.HAD_REQUEST_OR,//AVG ID (与HAD_REQUEST_OR同值)
		}
    }
}
