/*
 * Holds a single setting: at most three concepts can be chosen on the invention page.
 */
namespace GlobalValues
{
    public class INVENTION_PARAMETER
    {

        //发明页面可选择的概念数量
        public static int CHOSEN_CONCEPT_MAX = 3;

    }
}
