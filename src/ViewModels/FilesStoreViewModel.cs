/*
 * Holds the FilesStoreDto entries a view binds to, and fills them in the constructor with two
 * entries that share one description and date. Replacing the whole collection raises a
 * "FilesStoreItems" notification, while adds and removes are reported by the ObservableCollection
 * itself.
 */
using DordaTia.CodeAssistant.Common;
using DordaTia.CodeAssistant.Service;
using DordaTia.CodeAssistant.Shared.Models.FilesStore;
using DordaTia.CodeAssistant.Views;
using System.Collections.ObjectModel;

namespace DordaTia.CodeAssistant.ViewModels
{
    class FilesStoreViewModel : NotifyBase
    {
        private ObservableCollection<FilesStoreDto> filesStoreItems = new ObservableCollection<FilesStoreDto>();

        /// <summary>
        /// 停用画面 初始化
        /// </summary>
        public FilesStoreViewModel()
        {
            FilesStoreItems.Add(new FilesStoreDto() { Description= "123报告",Date="2022/6/29" });
            FilesStoreItems.Add(new FilesStoreDto() { Description = "123报告", Date = "2022/6/29" });

        }

        public ObservableCollection<FilesStoreDto> FilesStoreItems
        {
            get => filesStoreItems;
            set
            {
                filesStoreItems = value;
                DoNotify("FilesStoreItems");
            }
        }
    }
}
