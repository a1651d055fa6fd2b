/*
 * Backs the technical support screen. It loads answer categories, a ranked hot list and a list of
 * recent answers from the support service. It lets the user search, browse a category, reopen
 * answers viewed before and send feedback that is guarded by a captcha. Each user action arrives
 * through a CommandBase whose handler sets bound properties. PageIndex picks the visible page as
 * the handlers set it (0 is where the hot list and feedback return to, 1 an answer list, 2 an open
 * answer, 3 feedback, 4 recent answers), and SelectType remembers which list the open answer came
 * from so that going back lands on that list. The loaders are async void, so a handler that calls
 * one carries on at once and the collections fill in later.
 */
using DordaTia.CodeAssistant.Common;
using DordaTia.CodeAssistant.Service;
using DordaTia.CodeAssistant.Shared;
using DordaTia.CodeAssistant.Shared.Models.FeedBack;
using DordaTia.CodeAssistant.Shared.Models.TechnicalSupport;
using DordaTia.CodeAssistant.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DordaTia.CodeAssistant.ViewModels
{
    public class TechnicalSupportViewModel : NotifyBase
    {
        #region 属性定义
        /// <summary>
        /// The answer service and the feedback service are built on different client types. The
        /// second constructor argument is passed exactly as given.
        /// </summary>
        private TechnicalSupportService service = new TechnicalSupportService(new HttpRestClient2(), "Techs");
        private FeedBackService fbService = new FeedBackService(new HttpRestClient(), "FeedBack");
        /// <summary>
        /// This one ini helper is shared by the sort preference (QueryMode/SortByHot) and the
        /// history of opened answers (QueryRecord/TagPage).
        /// </summary>
        private IniFiles iniFiles = new IniFiles();
        private ObservableCollection<TechTypeDto> technicalTypeModels = new ObservableCollection<TechTypeDto>();
        public ObservableCollection<TechTypeDto> TechnicalTypeModels
        {
            get => technicalTypeModels;
            set
            {
                technicalTypeModels = value;
                DoNotify(nameof(TechnicalTypeModels));
            }
        }

        private ObservableCollection<TechItemDto> technicalSectionModels = new ObservableCollection<TechItemDto>();
        public ObservableCollection<TechItemDto> TechnicalSectionModels
        {
            get => technicalSectionModels;
            set
            {
                technicalSectionModels = value;
                DoNotify(nameof(TechnicalSectionModels));
            }
        }

        private ObservableCollection<TechItemDto> hotTechnicalModels = new ObservableCollection<TechItemDto>();
        public ObservableCollection<TechItemDto> HotTechnicalModels
        {
            get => hotTechnicalModels;
            set
            {
                hotTechnicalModels = value;
                DoNotify(nameof(HotTechnicalModels));
            }
        }

        private ObservableCollection<TechItemDto> newTechnicalModels = new ObservableCollection<TechItemDto>();
        public ObservableCollection<TechItemDto> NewTechnicalModels
        {
            get => newTechnicalModels;
            set
            {
                newTechnicalModels = value;
                DoNotify(nameof(NewTechnicalModels));
            }
        }

        private string searchText;
        public string SearchText
        {
            get => searchText;
            set
            {
                searchText = value;
                DoNotify(nameof(SearchText));
            }
        }

        private int pageIndex;
        public int PageIndex
        {
            get => pageIndex;
            set
            {
                pageIndex = value;
                DoNotify(nameof(PageIndex));
            }
        }

        /// <summary>
        /// Every step that shows a new answer list writes -1 back here, so -1 is the starting value
        /// and the reset value.
        /// </summary>
        private int firstIndex = -1;
        public int FirstIndex
        {
            get => firstIndex;
            set
            {
                firstIndex = value;
                DoNotify(nameof(FirstIndex));
            }
        }

        /// <summary>
        /// Set back to -1 each time an answer is opened from any of the three lists.
        /// </summary>
        private int secondIndex = -1;
        public int SecondIndex
        {
            get => secondIndex;
            set
            {
                secondIndex = value;
                DoNotify(nameof(SecondIndex));
            }
        }

        private string webUri;
        public string WebUri
        {
            get => webUri;
            set
            {
                webUri = value;
                DoNotify(nameof(WebUri));
            }
        }

        private Uri _webSource;
        public Uri WebSource
        {
            get => _webSource;
            set
            {
                _webSource = value;
                DoNotify(nameof(WebSource));
            }
        }

        private string serialNum;
        public string SerialNum
        {
            get => serialNum;
            set
            {
                serialNum = value;
                DoNotify(nameof(SerialNum));
            }
        }

        /// <summary>
        /// Holds either a category description or one of the fixed labels for search, history, hot,
        /// recent or feedback. BackSectionFunction compares against those labels, so they must stay
        /// in sync with the strings set in the handlers.
        /// </summary>
        private string selectType;
        public string SelectType
        {
            get => selectType;
            set
            {
                selectType = value;
                DoNotify(nameof(SelectType));
            }
        }

        /// <summary>
        /// Set by SelectModelFunction to the TypeId of the chosen category. Unlike its neighbours,
        /// it raises no change notification.
        /// </summary>
        public int SelectIndex { get; set; }
        private string selectSection;
        public string SelectSection
        {
            get => selectSection;
            set
            {
                selectSection = value;
                DoNotify(nameof(SelectSection));
            }
        }

        private string tipMessage;
        public string TipMessage
        {
            get => tipMessage;
            set
            {
                tipMessage = value;
                DoNotify(nameof(TipMessage));
            }
        }

        /// <summary>
        /// When true, answer lists are ordered by Count, highest first, and renumbered. When false,
        /// SortModeFunction orders them by Id.
        /// </summary>
        private bool sortCount;
        public bool SortCount
        {
            get => sortCount;
            set
            {
                sortCount = value;
                DoNotify(nameof(SortCount));
            }
        }

        /// <summary>
        /// The view fills this object directly. After a successful submit the same instance is
        /// kept, so the title and content stay filled in.
        /// </summary>
        private FeedBackDto feedBackData = new FeedBackDto();
        public FeedBackDto FeedBackData
        {
            get => feedBackData;
            set
            {
                feedBackData = value;
                DoNotify(nameof(FeedBackData));
            }
        }

        #region 验证码
        private string validText;
        public string ValidText
        {
            get => validText;
            set
            {
                validText = value;
                DoNotify(nameof(ValidText));
            }
        }

        private ImageSource imgBack;
        public ImageSource ImgBack
        {
            get => imgBack;
            set
            {
                imgBack = value;
                DoNotify(nameof(ImgBack));
            }
        }

        /// <summary>
        /// Lower-cased answer of the current captcha, written only by SetValidImg. SubmitFunction
        /// compares the lower-cased user input against it.
        /// </summary>
        private string StrValid;
        #endregion
        #endregion

        #region 构造函数
        /// <summary>
        /// All command handlers are wired with a CanExecute that always returns true, so none of
        /// them is ever disabled by the command itself.
        /// </summary>
        public TechnicalSupportViewModel()
        {
            SelectModelCommand = new CommandBase();
            SelectModelCommand.DoExecute = SelectModelFunction;
            SelectModelCommand.DoCanExecute = o => true;

            SearchTextCommand = new CommandBase();
            SearchTextCommand.DoExecute = SearchTextFunction;
            SearchTextCommand.DoCanExecute = o => true;

            TextChangedCommand = new CommandBase();
            TextChangedCommand.DoExecute = TextChangedFunction;
            TextChangedCommand.DoCanExecute = o => true;

            SelectSectionCommand = new CommandBase();
            SelectSectionCommand.DoExecute = SelectSectionFunction;
            SelectSectionCommand.DoCanExecute = o => true;

            SelectRefreshCommand = new CommandBase();
            SelectRefreshCommand.DoExecute = SelectRefreshFunction;
            SelectRefreshCommand.DoCanExecute = o => true;

            SelectHotSectinCommand = new CommandBase();
            SelectHotSectinCommand.DoExecute = SelectHotSectinFunction;
            SelectHotSectinCommand.DoCanExecute = o => true;

            SelectNewSectinCommand = new CommandBase();
            SelectNewSectinCommand.DoExecute = SelectNewSectinFunction;
            SelectNewSectinCommand.DoCanExecute = o => true;

            BackTypeCommand = new CommandBase();
            BackTypeCommand.DoExecute = BackTypeFunction;
            BackTypeCommand.DoCanExecute = o => true;

            BackSectionCommand = new CommandBase();
            BackSectionCommand.DoExecute = BackSectionFunction;
            BackSectionCommand.DoCanExecute = o => true;

            SortModeCommand = new CommandBase();
            SortModeCommand.DoExecute = SortModeFunction;
            SortModeCommand.DoCanExecute = o => true;

            QueryRecordCommand = new CommandBase();
            QueryRecordCommand.DoExecute = QueryRecordFunction;
            QueryRecordCommand.DoCanExecute = o => true;

            FeedBackCommand = new CommandBase();
            FeedBackCommand.DoExecute = FeedBackFunction;
            FeedBackCommand.DoCanExecute = o => true;

            NewSolveCommand = new CommandBase();
            NewSolveCommand.DoExecute = NewSolveFunction;
            NewSolveCommand.DoCanExecute = o => true;

            ChangeValidCommand = new CommandBase();
            ChangeValidCommand.DoExecute = ChangeValidFunction;
            ChangeValidCommand.DoCanExecute = o => true;

            SubmitCommand = new CommandBase();
            SubmitCommand.DoExecute = SubmitFunction;
            SubmitCommand.DoCanExecute = o => true;

            // The categories and hot list are only loaded in NetMode.OnLine. Offline the lists
            // start empty.
            if (App.ObjMode == NetMode.OnLine)
            {
                GetAllTypeModels();
            }

            // Only the exact stored text "True" turns hot sorting on. A missing or different value
            // leaves SortCount false.
            SortCount = iniFiles.UserIniReadValue("QueryMode", "SortByHot") == "True";

            // Drawn in the constructor so that StrValid holds an answer before the first submit
            // can be checked.
            SetValidImg();
        }
        #endregion

        #region 数据方法
        /// <summary>
        /// Fetches the categories and the hot list one after the other. Both lists are replaced
        /// only when both calls report success, so a failure in either keeps whatever was shown
        /// before.
        /// </summary>
        private async void GetAllTypeModels()
        {
            try
            {
                GlobalHandler.SetLoadMask(true);
                ApiResponse<List<TechTypeDto>> result = await service.GetAllTypeAsync();
                ApiResponse<List<TechItemDto>> hot = await service.GetHotViewAsync();
                // A failed status and a thrown exception take the same path, a
                // SetNavChanged("LoadingMask") call.
                if (result.Status && hot.Status)
                {
                    TechnicalTypeModels.Clear();
                    foreach (var item in result.Result)
                    {
                        TechnicalTypeModels.Add(item);
                    }

                    // Hot items are numbered from 1 in the order the server returns them. Example:
                    // with five items, Index runs 1 to 5, and items 1, 2 and 3 get IsHot set and
                    // their own foreground colours.
                    int i = 1;
                    HotTechnicalModels.Clear();
                    foreach (var item in hot.Result)
                    {
                        item.Index = i;
                        // Items past the third keep whatever IsHot and Foreground values the DTO
                        // already had.
                        if (i == 1)
                        {
                            item.IsHot = true;
                            item.Foreground = "#AA363D";
                        }
                        else if (i == 2)
                        {
                            item.IsHot = true;
                            item.Foreground = "#BB505D";
                        }
                        else if (i == 3)
                        {
                            item.IsHot = true;
                            item.Foreground = "#F3715C";
                        }
                        HotTechnicalModels.Add(item);
                        i++;
                    }
                    // On success only, the load mask stays up for another 100 ms before the
                    // finally block clears it.
                    await Task.Delay(100);
                }
                else
                {
                    GlobalHandler.SetNavChanged("LoadingMask");
                }
            }
            catch (Exception)
            {
                GlobalHandler.SetNavChanged("LoadingMask");
            }
            finally
            {
                GlobalHandler.SetLoadMask(false);
            }
        }

        /// <summary>
        /// Loads the recent-answers list and numbers it from 1 in server order. On a failed status
        /// the list keeps its previous contents, and no navigation call is made.
        /// </summary>
        private async void GetNewTypeModels()
        {
            try
            {
                GlobalHandler.SetLoadMask(true);
                ApiResponse<List<TechItemDto>> response = await service.GetNewViewAsync();
                if (response.Status)
                {
                    NewTechnicalModels.Clear();
                    // The counter is incremented before use, so the first item gets Index 1, which
                    // matches SelectNewSectinFunction subtracting 1 from its parameter.
                    int i = 0;
                    foreach (var item in response.Result)
                    {
                        i++;
                        item.Index = i;
                        NewTechnicalModels.Add(item);
                    }
                }
            }
            catch (Exception)
            {
                GlobalHandler.SetNavChanged("LoadingMask");
            }
            finally
            {
                GlobalHandler.SetLoadMask(false);
            }
        }

        /// <summary>
        /// Loads the answers of one category by type id. Because SelectModelFunction does not await
        /// this, PageIndex is already 1 while the request is still running.
        /// </summary>
        private async void GetSectionModels(int type)
        {
            try
            {
                GlobalHandler.SetLoadMask(true);
                ApiResponse<List<TechItemDto>> response = await service.GetTechsTypeAsync(type);
                // Cleared before the status check, so a failed response leaves an empty list
                // rather than the previous category's answers.
                TechnicalSectionModels.Clear();
                if (response.Status)
                {
                    foreach (var item in response.Result)
                    {
                        TechnicalSectionModels.Add(item);
                    }

                    // Only with hot sorting on are the items reordered and given Index values
                    // 1..n. Otherwise each keeps the Index the server sent. Example: Counts 5, 9,
                    // 2 become the order 9, 5, 2 with Index 1, 2, 3.
                    if (SortCount)
                    {
                        List<TechItemDto> sorted = TechnicalSectionModels.OrderByDescending((TechItemDto item) => item.Count).ToList();
                        TechnicalSectionModels.Clear();
                        int index = 1;
                        foreach (var item in sorted)
                        {
                            item.Index = index;
                            TechnicalSectionModels.Add(item);
                            index++;
                        }
                    }
                }
            }
            catch (Exception)
            {
                GlobalHandler.SetNavChanged("LoadingMask");
            }
            finally
            {
                GlobalHandler.SetLoadMask(false);
            }
        }

        /// <summary>
        /// Runs a keyword search into the same collection that category browsing uses. The list
        /// page is shown only when there are hits. Otherwise it sets TipMessage and stays on the
        /// current page.
        /// </summary>
        private async void GetSearchModels(string keyword)
        {
            try
            {
                GlobalHandler.SetLoadMask(true);
                ApiResponse<List<TechItemDto>> response = await service.GetSearchAsync(keyword);
                if (response.Status)
                {
                    TechnicalSectionModels.Clear();
                    foreach (var item in response.Result)
                    {
                        TechnicalSectionModels.Add(item);
                    }
                }
                else
                {
                    TechnicalSectionModels.Clear();
                }

                // An exception skips this branch entirely, so on a failed request no "Not Found !"
                // message is shown.
                if (TechnicalSectionModels.Count > 0)
                {
                    SelectType = "搜索内容";
                    PageIndex = 1;
                    FirstIndex = -1;
                }
                else
                {
                    TipMessage = "Not Found !";
                }
            }
            catch (Exception)
            {
                GlobalHandler.SetNavChanged("LoadingMask");
            }
            finally
            {
                GlobalHandler.SetLoadMask(false);
            }
        }

        /// <summary>
        /// Loads the answers whose Ids are in the comma-joined history string read by
        /// QueryRecordFunction, and shows them under the history label.
        /// </summary>
        private async void GetSearchIdModels(string keyword)
        {
            try
            {
                GlobalHandler.SetLoadMask(true);
                ApiResponse<List<TechItemDto>> response = await service.GetSearchIdAsync(keyword);
                if (response.Status)
                {
                    TechnicalSectionModels.Clear();
                    foreach (var item in response.Result)
                    {
                        TechnicalSectionModels.Add(item);
                    }
                    // Orders by the Index the server returned, ascending. Unlike the sort paths,
                    // this does not renumber Index.
                    List<TechItemDto> sorted = TechnicalSectionModels.OrderBy((TechItemDto item) => item.Index).ToList();
                    TechnicalSectionModels.Clear();
                    foreach (TechItemDto item in sorted)
                    {
                        TechnicalSectionModels.Add(item);
                    }
                }
                else
                {
                    TechnicalSectionModels.Clear();
                }

                // Same page switch as a search. An empty result leaves the user where they were
                // and sets TipMessage.
                if (TechnicalSectionModels.Count > 0)
                {
                    SelectType = "浏览记录";
                    PageIndex = 1;
                    FirstIndex = -1;
                }
                else
                {
                    TipMessage = "Not Found !";
                }
            }
            catch (Exception)
            {
                GlobalHandler.SetNavChanged("LoadingMask");
            }
            finally
            {
                GlobalHandler.SetLoadMask(false);
            }
        }

        /// <summary>
        /// 记录打开过的解答：Customer.ini [QueryRecord] TagPage，Id 以 ',' 连接，供浏览记录查询
        /// </summary>
        private void AddQueryRecord(int id)
        {
            // RemoveEmptyEntries makes an empty stored value yield an empty list, so the first id
            // is written without a leading comma.
            List<string> idList = iniFiles.UserIniReadValue("QueryRecord", "TagPage")
                .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            // Ids are compared as strings, so an id already present is not added again. Example:
            // with "3,7" stored, id 7 changes nothing, while id 9 writes "3,7,9".
            if (!idList.Contains(id.ToString()))
            {
                idList.Add(id.ToString());
                iniFiles.UserIniWriteValue("QueryRecord", "TagPage", string.Join(",", idList));
            }
        }

        /// <summary>
        /// Fire-and-forget report that an answer was opened. Any exception is swallowed, so opening
        /// an answer never depends on this call.
        /// </summary>
        private async void UpdateRequestCount(int id)
        {
            try
            {
                await service.UpdateRequestCountAsync(id);
            }
            catch (Exception)
            { }
        }
        #endregion

        #region 功能命令
        /// <summary>
        /// 选择字母大类事件
        /// </summary>
        public CommandBase SelectModelCommand
        {
            get;
            set;
        }

        /// <summary>
        /// The command parameter is treated here as a zero-based position in TechnicalTypeModels. A
        /// negative value, such as an empty selection, does nothing.
        /// </summary>
        private void SelectModelFunction(object obj)
        {
            // Convert.ToInt32 turns a null parameter into 0, which selects the first category.
            int index = Convert.ToInt32(obj);
            if (index < 0) return;
            SelectType = TechnicalTypeModels[index].Description.Replace(" ", "");
            SelectIndex = TechnicalTypeModels[index].TypeId;
            // Starts the load without waiting for it. The page switch and index reset below run
            // before the answers arrive.
            GetSectionModels(SelectIndex);
            PageIndex = 1;
            FirstIndex = -1;
        }     
        
        /// <summary>
        /// 搜索框改变事件
        /// </summary>
        public CommandBase TextChangedCommand
        {
            get;
            set;
        }
        private void TextChangedFunction(object obj)
        {
            TipMessage = "";
        }

        /// <summary>
        /// 选择条目事件
        /// </summary>
        public CommandBase SelectSectionCommand
        {
            get;
            set;
        }
        private async void SelectSectionFunction(object obj)
        {
            // The parameter is taken as a 1-based position, so 3 opens TechnicalSectionModels[2].
            // After a hot sort this lines up with the renumbered Index values.
            int index = Convert.ToInt32(obj) - 1;
            if (index < 0) return;
            if (SelectType == "搜索内容")
            {
                SelectSection = TechnicalSectionModels[index].Title;
            }
            else
            {
                SelectSection = TechnicalSectionModels[index].Title;
            }
            // WebSource is assigned inside Task.Run, and the remaining steps run only after that
            // assignment has finished.
            await Task.Run(() =>
            {
                WebSource = new Uri("http://techs.example/Techs/Show?id=" + TechnicalSectionModels[index].Id.ToString());
            });
            SecondIndex = -1;
            // Records the Id of the open answer for display.
            SerialNum = TechnicalSectionModels[index].Id.ToString();
            // Counts the view and adds the Id to the history only when an answer is opened from a
            // list. The ini write happens before the detail page is shown.
            UpdateRequestCount(TechnicalSectionModels[index].Id);
            AddQueryRecord(TechnicalSectionModels[index].Id);
            PageIndex = 2;
        }

        /// <summary>
        /// 刷新详情事件
        /// </summary>
        public CommandBase SelectRefreshCommand
        {
            get;
            set;
        }
        private void SelectRefreshFunction(object obj)
        {
            // The same address would not navigate again, so the page goes blank first and then
            // back to the open answer.
            Uri source = WebSource;
            WebSource = new Uri("about:blank");
            WebSource = source;
        }
        
        /// <summary>
        /// 热门简介事件
        /// </summary>
        public CommandBase SelectHotSectinCommand
        {
            get;
            set;
        }
        /// <summary>
        /// Opens a hot-list answer, using the same 1-based parameter as the other lists, and marks
        /// the source with the hot label so that going back returns to page 0.
        /// </summary>
        private async void SelectHotSectinFunction(object obj)
        {
            int index = Convert.ToInt32(obj) - 1;
            if (index < 0) return;
            SelectType = "热门问题";
            SelectSection = HotTechnicalModels[index].Title;
            await Task.Run(() =>
            {
                WebSource = new Uri("http://techs.example/Techs/Show?id=" + HotTechnicalModels[index].Id.ToString());
            });
            // This path adds the answer to the history but leaves SerialNum as it was and does not
            // call UpdateRequestCount.
            SecondIndex = -1;
            AddQueryRecord(HotTechnicalModels[index].Id);
            PageIndex = 2;
        }

        /// <summary>
        /// 最新简介事件
        /// </summary>
        public CommandBase SelectNewSectinCommand
        {
            get;
            set;
        }
        /// <summary>
        /// Opens an answer from the recent list. The page switch comes first here, and WebSource is
        /// assigned directly on the calling thread.
        /// </summary>
        private void SelectNewSectinFunction(object obj)
        {
            int index = Convert.ToInt32(obj) - 1;
            if (index < 0) return;
            // Index 0 or below returns before any state changes, so a cleared selection does not
            // navigate.
            PageIndex = 2;
            SelectType = "最近解答";
            SelectSection = NewTechnicalModels[index].Title;
            WebSource = new Uri("http://techs.example/Techs/Show?id=" + NewTechnicalModels[index].Id.ToString());
            SecondIndex = -1;
            SerialNum = NewTechnicalModels[index].Id.ToString();
            UpdateRequestCount(NewTechnicalModels[index].Id);
            AddQueryRecord(NewTechnicalModels[index].Id);
        }
        public CommandBase BackTypeCommand
        {
            get;
            set;
        }
        /// <summary>
        /// Always returns to page 0, whatever list the user came from.
        /// </summary>
        private void BackTypeFunction(object obj)
        {
            PageIndex = 0;
        }
        public CommandBase BackSectionCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Blanks the browser before leaving the detail page. This also means that reopening the
        /// same answer later is a real address change.
        /// </summary>
        private void BackSectionFunction(object obj)
        {
            WebSource = new Uri("about:blank");
            // Example: an answer opened from the recent list returns to page 4. One opened from a
            // category, a search or the history returns to page 1.
            if (SelectType == "热门问题" || SelectType == "问题反馈")
            {
                PageIndex = 0;
            }
            else if (SelectType == "最近解答")
            {
                PageIndex = 4;
            }
            else
            {
                PageIndex = 1;
            }
        }
        /// <summary>
        /// 搜索匹配记录
        /// </summary>
        public CommandBase SearchTextCommand
        {
            get;
            set;
        }
        /// <summary>
        /// The previous tip is cleared first, so a new search starts without an old "Not Found !"
        /// message.
        /// </summary>
        private void SearchTextFunction(object obj)
        {
            TipMessage = "";
            // A null or empty search box does nothing at all.
            if (!String.IsNullOrEmpty(SearchText))
            {
                // One-character input is rejected locally. Example: "a" shows "Not Found !"
                // without a request, while "ab" is sent to the server.
                if (SearchText.Length < 2)
                {
                    TipMessage = "Not Found !";
                }
                else
                {
                    GetSearchModels(SearchText);
                }
            }
        }

        /// <summary>
        /// 切换排序方式
        /// </summary>
        public CommandBase SortModeCommand
        {
            get;
            set;
        }

        /// <summary>
        /// 按热度或编号排序
        /// </summary>
        /// <param name="obj"></param>
        private void SortModeFunction(object obj)
        {
            // SortCount is expected to already hold the new choice when this runs. The choice is
            // saved as "True"/"False", which is the format the constructor reads back.
            if (SortCount)
            {
                iniFiles.UserIniWriteValue("QueryMode", "SortByHot", "True");
                List<TechItemDto> sorted = TechnicalSectionModels.OrderByDescending((TechItemDto item) => item.Count).ToList();
                TechnicalSectionModels.Clear();
                int index = 1;
                foreach (var item in sorted)
                {
                    item.Index = index;
                    TechnicalSectionModels.Add(item);
                    index++;
                }
            }
            else
            {
                iniFiles.UserIniWriteValue("QueryMode", "SortByHot", "False");
                // Id order with Index renumbered from 1, so the 1-based selection parameter keeps
                // matching positions after a re-sort.
                List<TechItemDto> sorted = TechnicalSectionModels.OrderBy((TechItemDto item) => item.Id).ToList();
                TechnicalSectionModels.Clear();
                int index = 1;
                foreach (var item in sorted)
                {
                    item.Index = index;
                    TechnicalSectionModels.Add(item);
                    index++;
                }
            }
        }

        /// <summary>
        /// 查询上次阅读
        /// </summary>
        public CommandBase QueryRecordCommand
        {
            get;
            set;
        }
        /// <summary>
        /// Reads the stored history and, when it is not empty, passes the whole comma-joined string
        /// to the server as a single keyword.
        /// </summary>
        private void QueryRecordFunction(object obj)
        {
            string idList = iniFiles.UserIniReadValue("QueryRecord", "TagPage");
            if (!string.IsNullOrEmpty(idList))
            {
                GetSearchIdModels(idList);
            }
        }

        /// <summary>
        /// 问题反馈
        /// </summary>
        public CommandBase FeedBackCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Shows the feedback page. Setting the feedback label makes BackSectionFunction return to
        /// page 0.
        /// </summary>
        private void FeedBackFunction(object obj)
        {
            PageIndex = 3;
            SelectType = "问题反馈";
        }

        /// <summary>
        /// 最近解答
        /// </summary>
        public CommandBase NewSolveCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Switches to page 4 before the list is fetched. Because GetNewTypeModels is not awaited,
        /// any items from an earlier visit show until the new response arrives.
        /// </summary>
        private void NewSolveFunction(object obj)
        {
            PageIndex = 4;
            SelectType = "最近解答";
            GetNewTypeModels();
        }

        /// <summary>
        /// 提交反馈
        /// </summary>
        public CommandBase SubmitCommand
        {
            get;
            set;
        }
        /// <summary>
        /// Checks run in this order: title, content, captcha present, then captcha match. The first
        /// failure shows its message and stops, so nothing is sent until all of them pass.
        /// </summary>
        private async void SubmitFunction(object obj)
        {
            try
            {
                if (string.IsNullOrEmpty(FeedBackData.Title))
                {
                    UMessageBox.Show("提示：", "请填写标题！");
                    return;
                }
                if (string.IsNullOrEmpty(FeedBackData.Content))
                {
                    UMessageBox.Show("提示：", "请填写内容！");
                    return;
                }
                if (string.IsNullOrEmpty(ValidText))
                {
                    UMessageBox.Show("提示：", "请填写验证码！");
                    return;
                }

                // Both sides are lower-cased, so the check ignores case. Example: "AbCdE" matches
                // a stored "abcde".
                if (ValidText.ToLower() != StrValid)
                {
                    UMessageBox.Show("提示：", "验证码填写错误！");
                    return;
                }

                if (!await SubmitFeedBack())
                {
                    UMessageBox.Show("提示：", "提交反馈出错！");
                    return;
                }
                UMessageBox.Show("提示：", "提交成功，感谢您的反馈！");
                // Only the captcha input is cleared. The feedback title and content are kept in
                // FeedBackData.
                ValidText = "";
                // A new captcha is drawn after every accepted submit so the same letters cannot be
                // sent again. The entered text is cleared first so the old answer does not stay in
                // the box.
                ChangeValidFunction(null);
            }
            catch
            {
                UMessageBox.Show("提示：", "提交反馈出错！");
            }
        }
        /// <summary>
        /// Turns a failed status and any exception from the feedback service into false, so
        /// SubmitFunction reports both cases with the same message.
        /// </summary>
        private async Task<bool> SubmitFeedBack()
        {
            try
            {
                return (await fbService.AddFeedBackAsync(FeedBackData)).Status;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 验证码刷新
        /// </summary>
        public CommandBase ChangeValidCommand
        {
            get;
            set;
        }
        /// <summary>
        /// Ignores its parameter, which is why SubmitFunction can call it with null.
        /// </summary>
        private void ChangeValidFunction(object obj)
        {
            SetValidImg();
        }
        /// <summary>
        /// 显示验证码
        /// </summary>
        private void SetValidImg()
        {
            // Each call builds a new five-letter code of the Alphas type and replaces both the
            // bound image and the stored answer.
            ValidCode vCode = new ValidCode(5, ValidCode.CodeType.Alphas);
            ImgBack = BitmapFrame.Create(vCode.CreateCheckCodeImage());
            // Stored lower-cased, which is what lets SubmitFunction compare without regard to
            // case.
            StrValid = vCode.CheckCode.ToLower();
        }
        #endregion
    }
}
