namespace DordaTia.CodeAssistant.Views
{
    /// <summary>
    /// 基础示例：与扩展示例同一页面，目录为 Base
    /// </summary>
    public class BaseDemoFrm : ExteDemoFrm
    {
        public BaseDemoFrm()
        {
            this.DataContext = new ViewModels.ExteDemoViewModel("Base");
        }
    }
}
