/*
 * Drives a chip selection guide: it loads chip rows from a local source into GuideSelectItems,
 * filters them by series and by keys typed into SearchText, and attaches datasheet links fetched
 * from a web service. The constructor starts the local load and the datasheet fetch together, and
 * whichever finishes later copies the links onto the rows by chip name. Each command first reloads
 * the rows for the selected series, then filters or clears them, then rebinds the links onto the
 * rows that remain. DataSheetFunction opens a row's link, or shows a message in the app's language
 * when there is no usable link.
 */
using DordaTia.CodeAssistant.Common;
using DordaTia.CodeAssistant.Service;
using DordaTia.CodeAssistant.Shared.Models.DataSheet;
using DordaTia.CodeAssistant.Shared.Models.GuideSelect;
using DordaTia.CodeAssistant.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;

namespace DordaTia.CodeAssistant.ViewModels
{
    internal class GuideSelectViewModel : NotifyBase
    {
        private GuideSelectService service = new GuideSelectService(new HttpRestClient(), "GuideSelect");
        private DataSheetService dsService = new DataSheetService(new HttpRestClient(), "DataSheet");

        /// <summary>
        /// Order matters: SeriesSelectFunction and SearchModelFunction choose the series by index 0
        /// to 5, so inserting or reordering entries changes which series each index loads.
        /// </summary>
        private List<string> seriesList = new List<string>();
        private ObservableCollection<GuideSelectItemDto> guideSelectItems = new ObservableCollection<GuideSelectItemDto>();

        /// <summary>
        /// Filled only by GetAllDataSheet and empty until that request succeeds, which makes
        /// ReFreshDataSheet return at once.
        /// </summary>
        private List<DataSheetItemDto> dataSheetItemDtos = new List<DataSheetItemDto>();

        #region set get
        public List<string> SeriesList
        {
            get => seriesList;
            set
            {
                seriesList = value;
                DoNotify("SeriesList");
            }
        }
        private string selectSeries;

        public string SelectSeries
        {
            get => selectSeries;
            set {
                selectSeries = value;
                DoNotify("SelectSeries");
            }
        }
        private string searchText;

        public string SearchText
        {
            get { return searchText; }
            set
            {
                searchText = value;
                DoNotify("SearchText");
            }
        }

        public ObservableCollection<GuideSelectItemDto> GuideSelectItems
        {
            get => guideSelectItems;
            set
            {
                guideSelectItems = value;
                DoNotify("GuideSelectItems");
            }
        }

        /// <summary>
        /// The setter raises no change notification; the list is read only by the link-binding
        /// loops in this class.
        /// </summary>
        public List<DataSheetItemDto> DataSheetItemDtos
        {
            get => dataSheetItemDtos;
            set
            {
                dataSheetItemDtos = value;
            }
        }
        #endregion

        /// <summary>
        /// 选型导引 初始化
        /// </summary>
        public GuideSelectViewModel()
        {
            SeriesSelectCommand = new CommandBase();
            SeriesSelectCommand.DoExecute = SeriesSelectFunction;
            SeriesSelectCommand.DoCanExecute = o => true;

            SearchModelCommand = new CommandBase();
            SearchModelCommand.DoExecute = SearchModelFunction;
            SearchModelCommand.DoCanExecute = o => true;

            ClearSearchCommand = new CommandBase();
            ClearSearchCommand.DoExecute = ClearSearchFunction;
            ClearSearchCommand.DoCanExecute = o => true;

            DataSheetCommand = new CommandBase();
            DataSheetCommand.DoExecute = DataSheetFunction;
            DataSheetCommand.DoCanExecute = o => true;


            // "All" at index 0 loads every type; the other five strings are the same ones passed
            // to GetSingleTypeModelsOffline.
            SeriesList.Add("All");
            SeriesList.Add("OTP");
            SeriesList.Add("MTP");
            SeriesList.Add("EEPROM");
            SeriesList.Add("CHARGER");
            SeriesList.Add("BLDC");

            // Starts on "All", which matches the unfiltered load that follows.
            SelectSeries = SeriesList[0];

            // Not awaited, so the datasheet request below starts while local data is still
            // loading; the links are bound again once the list has loaded.
            GetAllTypeModelsOffline().ContinueWith(t => ReFreshDataSheet(), TaskScheduler.FromCurrentSynchronizationContext());

            //获取最新的DataSheet
            GetAllDataSheet();
        }



        /// <summary>
        /// Online variant: it fetches every type and replaces the rows only when data.Status is
        /// true. A false status or any exception invokes SetNavChanged with "LoadingMask" instead,
        /// and the load mask is turned off in finally on every path.
        /// </summary>
        private async void GetAllTypeModels()
        {
            try
            {
                GlobalHandler.SetLoadMask.Invoke(true);
                var data = await service.GetAllTypeAsync();

                if (data.Status)
                {
                    GuideSelectItems.Clear();

                    foreach (var item in data.Result)
                    {
                        GuideSelectItems.Add(item);
                    }

                    //等待Datagrid画面完全更新完成,乱码
                    await Task.Delay(100);
                }
                else
                {
                    GlobalHandler.SetNavChanged.Invoke("LoadingMask");
                }
            }
            catch (System.Exception)
            {
                GlobalHandler.SetNavChanged.Invoke("LoadingMask");
            }
            finally
            {
                GlobalHandler.SetLoadMask.Invoke(false);
            }
        }

        /// <summary>
        /// Offline load of all types: it clears the rows, reads on a worker thread through
        /// Task.Run, then adds the rows back once the await resumes. There is no catch, so a
        /// failure reaches the awaiting caller after finally has turned the mask off.
        /// </summary>
        private async Task GetAllTypeModelsOffline()
        {
            try
            {
                GlobalHandler.SetLoadMask.Invoke(true);
                // Because the rows are cleared before the read, the grid shows no rows while the
                // read runs, and stays empty if the read throws.
                GuideSelectItems.Clear();

                var data = await Task.Run(() =>
                {
                    return service.GetAllTypeOffline();
                });

                foreach (var item in data)
                {
                    GuideSelectItems.Add(item);
                }
            }
            finally
            {
                GlobalHandler.SetLoadMask.Invoke(false);
            }
        }
        

        /// <summary>
        /// Works like GetAllTypeModels but for one series name, and without the delay after
        /// filling.
        /// </summary>
        private async void GetSingleTypeModels(string type)
        {
            try
            {
                GlobalHandler.SetLoadMask.Invoke(true);
                var data = await service.GetSingleTypeAsync(type);

                if (data.Status)
                {
                    GuideSelectItems.Clear();

                    foreach (var item in data.Result)
                    {
                        GuideSelectItems.Add(item);
                    }
                }
                else
                {
                    GlobalHandler.SetNavChanged.Invoke("LoadingMask");
                }
            }
            catch (System.Exception)
            {
                GlobalHandler.SetNavChanged.Invoke("LoadingMask");
            }
            finally
            {
                GlobalHandler.SetLoadMask.Invoke(false);
            }
        }
               
        /// <summary>
        /// Offline load of one series by the same clear, read and refill steps as
        /// GetAllTypeModelsOffline; type is one of the SeriesList names other than "All".
        /// </summary>
        private async Task GetSingleTypeModelsOffline(string type)
        {
            try
            {
                GlobalHandler.SetLoadMask.Invoke(true);
                GuideSelectItems.Clear();

                var data = await Task.Run(()=> 
                {
                    return service.GetSingleTypeOffline(type);
                });

                foreach (var item in data)
                {
                    GuideSelectItems.Add(item);
                }
            }
            finally
            {
                GlobalHandler.SetLoadMask.Invoke(false);
            }
        }


        #region Command
        public CommandBase SeriesSelectCommand { get; set; }

        /// <summary>
        /// Each branch maps the selected series to its index. A SelectSeries that is not in
        /// SeriesList gives -1, matches no branch and leaves the current rows in place. SearchText
        /// is then cleared, so a newly chosen series shows unfiltered rows, and links are rebound
        /// onto them.
        /// </summary>
        private async void SeriesSelectFunction(object obj)
        {
            if (SeriesList.IndexOf(SelectSeries) == 0)
            {
                await GetAllTypeModelsOffline();
            }
            else if (SeriesList.IndexOf(SelectSeries) == 1)
            {
                await GetSingleTypeModelsOffline("OTP");
            }
            else if (SeriesList.IndexOf(SelectSeries) == 2)
            {
                await GetSingleTypeModelsOffline("MTP");
            }
            else if (SeriesList.IndexOf(SelectSeries) == 3)
            {
                await GetSingleTypeModelsOffline("EEPROM");
            }
            else if (SeriesList.IndexOf(SelectSeries) == 4)
            {
                await GetSingleTypeModelsOffline("CHARGER");
            }
            else if (SeriesList.IndexOf(SelectSeries) == 5)
            {
                await GetSingleTypeModelsOffline("BLDC");
            }


            //清空搜索条件
            SearchText = "";

            ReFreshDataSheet();
        }

        public CommandBase SearchModelCommand { get; set; }

        /// <summary>
        /// 本地查询
        /// </summary>
        /// <param name="obj"></param>
        private async void SearchModelFunction(object obj)
        {
            //获取本地对应系列的数据
            if (SeriesList.IndexOf(SelectSeries) == 0)
            {
                // Filtering always starts from a fresh reload of the selected series, so keys from
                // an earlier search never narrow a new one.
                await GetAllTypeModelsOffline();
            }
            else if (SeriesList.IndexOf(SelectSeries) == 1)
            {
                await GetSingleTypeModelsOffline("OTP");
            }
            else if (SeriesList.IndexOf(SelectSeries) == 2)
            {
                await GetSingleTypeModelsOffline("MTP");
            }
            else if (SeriesList.IndexOf(SelectSeries) == 3)
            {
                await GetSingleTypeModelsOffline("EEPROM");
            }
            else if (SeriesList.IndexOf(SelectSeries) == 4)
            {
                await GetSingleTypeModelsOffline("CHARGER");
            }
            else if (SeriesList.IndexOf(SelectSeries) == 5)
            {
                await GetSingleTypeModelsOffline("BLDC");
            }


            // An empty search keeps the whole series; only the links are rebound.
            if (string.IsNullOrEmpty(SearchText))
            {
                ReFreshDataSheet();
                return;
            }

            // Keys lose their spaces, as the columns do below, are upper-cased and split on '+';
            // each key drops rows in turn, so "IO+ROM" keeps only rows that match both. An empty
            // key, for example from "IO+", is contained in every string and removes nothing.
            var keyList = SearchText.Replace(" ", "").ToUpper().Split('+');

            for (int a = 0; a < keyList.Length; a++)
            {
                // Count is read again on every pass because rows are removed during the loop.
                // After each Remove, i-- makes the next pass look at the row that moved into slot
                // i: with rows A, B, C and B removed at i = 1, i drops to 0 and then returns to 1,
                // where C now sits.
                for (int i = 0; i < GuideSelectItems.Count; i++)
                {
                    //判断表头搜索
                    if (keyList[a] == "FPPA" || keyList[a] == "ADC" || keyList[a] == "IO" || keyList[a] == "ROM" || keyList[a] == "RAM" || keyList[a] == "LCD" || keyList[a] == "PWM" || keyList[a] == "EEPROM" || keyList[a] == "型号" || keyList[a] == "特殊功能" || keyList[a] == "封装外型" || keyList[a] == "PRODUCT" || keyList[a] == "SPECIAL")
                    {
                        // A key equal to a column name tests that column instead of searching
                        // text, and the row stays unless that column holds "--". So "EEPROM" keeps
                        // chips whose EEPROM column is not "--", rather than chips whose text
                        // contains EEPROM, and "IO" never matches as a substring. 型号 and 特殊功能 work
                        // the same as PRODUCT and SPECIAL.
                        switch (keyList[a])
                        {
                            case "FPPA":
                                if (GuideSelectItems[i].FPPA != "--")
                                {
                                    // This continue applies to the for loop and moves on to the
                                    // next row, keeping this one.
                                    continue;
                                }
                                GuideSelectItems.Remove(GuideSelectItems[i]);
                                i--;
                                continue;

                            case "ADC":
                                if (GuideSelectItems[i].ADC != "--")
                                {
                                    continue;
                                }
                                GuideSelectItems.Remove(GuideSelectItems[i]);
                                i--;
                                continue;

                            case "IO":
                                if (GuideSelectItems[i].IO != "--")
                                {
                                    continue;
                                }
                                GuideSelectItems.Remove(GuideSelectItems[i]);
                                i--;
                                continue;

                            case "ROM":
                                if (GuideSelectItems[i].ROM != "--")
                                {
                                    continue;
                                }
                                GuideSelectItems.Remove(GuideSelectItems[i]);
                                i--;
                                continue;

                            case "RAM":
                                if (GuideSelectItems[i].RAM != "--")
                                {
                                    continue;
                                }
                                GuideSelectItems.Remove(GuideSelectItems[i]);
                                i--;
                                continue;

                            case "LCD":
                                if (GuideSelectItems[i].LCD != "--")
                                {
                                    continue;
                                }
                                GuideSelectItems.Remove(GuideSelectItems[i]);
                                i--;
                                continue;
                            case "PWM":
                                if (GuideSelectItems[i].PWM != "--")
                                {
                                    continue;
                                }
                                GuideSelectItems.Remove(GuideSelectItems[i]);
                                i--;
                                continue;
                            case "EEPROM":
                                if (GuideSelectItems[i].EEPROM != "--")
                                {
                                    continue;
                                }
                                GuideSelectItems.Remove(GuideSelectItems[i]);
                                i--;
                                continue;

                            case "型号":
                            case "PRODUCT":
                                // Both names test ChipName, so a row is dropped only when its chip
                                // name is "--".
                                if (GuideSelectItems[i].ChipName != "--")
                                {
                                    continue;
                                }
                                GuideSelectItems.Remove(GuideSelectItems[i]);
                                i--;
                                continue;
                            case "特殊功能":
                            case "SPECIAL":
                                if (GuideSelectItems[i].Special != "--")
                                {
                                    continue;
                                }
                                GuideSelectItems.Remove(GuideSelectItems[i]);
                                i--;
                                continue;
                        }
                    }
                    //直接搜索,“+”可以搜索组合搜索，例如“IO+ROM”，"OTP+IO"
                    else
                    {
                        // Free-text key: the row survives if the key is a substring of any of the
                        // ten columns after the same space removal and upper-casing. For example,
                        // key "8K" keeps a row whose ROM reads "8 k", since that column becomes
                        // "8K".
                        if (!GuideSelectItems[i].ChipName.Replace(" ", "").ToUpper().Contains(keyList[a])
                            && !GuideSelectItems[i].FPPA.Replace(" ", "").ToUpper().Contains(keyList[a])
                            && !GuideSelectItems[i].ADC.Replace(" ", "").ToUpper().Contains(keyList[a])
                            && !GuideSelectItems[i].IO.Replace(" ", "").ToUpper().Contains(keyList[a])
                            && !GuideSelectItems[i].ROM.Replace(" ", "").ToUpper().Contains(keyList[a])
                            && !GuideSelectItems[i].RAM.Replace(" ", "").ToUpper().Contains(keyList[a])
                            && !GuideSelectItems[i].LCD.Replace(" ", "").ToUpper().Contains(keyList[a])
                            && !GuideSelectItems[i].PWM.Replace(" ", "").ToUpper().Contains(keyList[a])
                            && !GuideSelectItems[i].EEPROM.Replace(" ", "").ToUpper().Contains(keyList[a])
                            && !GuideSelectItems[i].Special.Replace(" ", "").ToUpper().Contains(keyList[a]))
                        {
                            GuideSelectItems.Remove(GuideSelectItems[i]);
                            i--;
                            continue;
                        }
                    }
                }
            }

            // Links are rebound onto the rows that survived the filter.
            ReFreshDataSheet();
        }


        public CommandBase ClearSearchCommand { get; set; }

        /// <summary>
        /// Resets the search text and the series to "All" before reloading, so the grid, the series
        /// selector and the search box agree afterwards; setting SelectSeries does not reload rows
        /// by itself, the explicit load below does.
        /// </summary>
        private async void ClearSearchFunction(object obj)
        {
            SearchText = "";
            SelectSeries = SeriesList[0];

            await GetAllTypeModelsOffline();
            ReFreshDataSheet();
        }

        public CommandBase DataSheetCommand { get; set; }

        /// <summary>
        /// obj is the command parameter, expected to be a row's link. A value that is null,
        /// relative, unparsable or not http/https shows the not-found message, in Chinese when
        /// App.ObjZhSc is true and in English otherwise; an ftp link, for example, parses but fails
        /// the scheme test.
        /// </summary>
        private void DataSheetFunction(object obj)
        {
            Uri link = null;
            if (obj == null
                || !Uri.TryCreate(obj.ToString(), UriKind.Absolute, out link)
                || (link.Scheme != Uri.UriSchemeHttp && link.Scheme != Uri.UriSchemeHttps))
            {
                if (App.ObjZhSc)
                {
                    UMessageBox.Show("提示：", "未找到规格书，请至官网下载！");
                }
                else
                {
                    UMessageBox.Show("Message:", "Datasheet not found, please download from the official website!");
                }
            }
            else
            {
                Process.Start(link.AbsoluteUri);
            }
        }              
        #endregion

        #region DataSheet
        /// <summary>
        /// Fetches every datasheet entry and copies links onto the rows loaded so far; rows that
        /// are still loading are covered by the ContinueWith in the constructor. A false status, or
        /// an exception before the assignment, leaves DataSheetItemDtos as it was, which is empty
        /// at start-up.
        /// </summary>
        private async void GetAllDataSheet()
        {
            try
            {
                var responseResult = await dsService.GetAllChipDataSheetAsync();

                if (responseResult.Status)
                {
                    DataSheetItemDtos = responseResult.Result;

                    //绑定DataSheetUrl
                    foreach (var item in GuideSelectItems)
                    {
                        foreach (var dataitem in DataSheetItemDtos)
                        {
                            if (dataitem.ChipName == item.ChipName)
                            {
                                item.DataSheetLink = App.ObjZhSc ? dataitem.DataSheetLink : dataitem.DataSheetLinkEn;
                            }
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Compares every row with every datasheet entry by exact ChipName, so 50 rows and 300
        /// entries make 15,000 comparisons. When several entries share a chip name, the last one
        /// sets the link, and rows with no match keep the link they had. App.ObjZhSc picks the
        /// Chinese or the English link.
        /// </summary>
        private void ReFreshDataSheet()
        {
            // No datasheet list yet, because the fetch has not finished or has failed, so there is
            // nothing to bind.
            if (DataSheetItemDtos.Count == 0)
            {
                return;
            }

            //绑定DataSheetUrl
            foreach (var item in GuideSelectItems)
            {
                foreach (var dataitem in DataSheetItemDtos)
                {
                    if (dataitem.ChipName == item.ChipName)
                    {
                        item.DataSheetLink = App.ObjZhSc ? dataitem.DataSheetLink : dataitem.DataSheetLinkEn;
                    }
                }
            }
        }
        #endregion
    }
}
