using System.Collections.Generic;
using DordaTia.CodeAssistant.Common;
using DordaTia.CodeAssistant.Service;
using DordaTia.CodeAssistant.Shared.Models.TouchDemo;

namespace DordaTia.CodeAssistant.ViewModels
{
    /// <summary>
    /// 触摸示例：芯片列表与其示例（离线数据）；选中示例后在 Demo 中查看其代码
    /// </summary>
    public class TouchDemoViewModel : NotifyBase
    {
        private readonly TouchDemoService service = new TouchDemoService(new HttpRestClient(), "TouchDemo");
        private TouchTypeModelDto selectChip;
        private List<TouchChipItemDto> demoItems = new List<TouchChipItemDto>();
        private ExteDemoViewModel demo;

        public TouchDemoViewModel()
        {
            SelectDemoCommand = new CommandBase { DoExecute = SelectDemoFunction, DoCanExecute = o => true };
            BackCommand = new CommandBase { DoExecute = o => Demo = null, DoCanExecute = o => true };
            TouchChips = service.GetAllTouchChipOffline();
        }

        public List<TouchTypeModelDto> TouchChips { get; }

        /// <summary>
        /// 选中芯片时载入其示例
        /// </summary>
        public TouchTypeModelDto SelectChip
        {
            get => selectChip;
            set
            {
                selectChip = value;
                DoNotify("SelectChip");
                DemoItems = value == null ? new List<TouchChipItemDto>() : service.GetTouchDemoItemOffline(value.Name);
            }
        }

        public List<TouchChipItemDto> DemoItems
        {
            get => demoItems;
            set
            {
                demoItems = value;
                DoNotify("DemoItems");
            }
        }

        /// <summary>
        /// 打开的示例；为 null 时显示芯片列表
        /// </summary>
        public ExteDemoViewModel Demo
        {
            get => demo;
            set
            {
                demo = value;
                DoNotify("Demo");
            }
        }

        public CommandBase SelectDemoCommand { get; set; }
        private void SelectDemoFunction(object obj)
        {
            Demo = new ExteDemoViewModel("Touch\\" + obj);
        }

        public CommandBase BackCommand { get; set; }
    }
}
