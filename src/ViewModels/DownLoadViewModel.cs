/*
 * A bindable holder for a download's file name, size and progress, all kept as display strings;
 * nothing is computed here.
 */
using DordaTia.CodeAssistant.Common;

namespace DordaTia.CodeAssistant.ViewModels
{
    class DownLoadViewModel : NotifyBase
    {
        private string fileName;
        private string size;
        private string progress;

        public DownLoadViewModel()
        {

        }
        public string FileName
        {
            get => fileName;
            // Each setter stores the value and raises a change notification under the property's
            // own name, without checking whether the value changed.
            set
            {
                fileName = value;
                DoNotify("FileName");
            }
        }
        public string Size
        {
            get => size;
            set
            {
                size = value;
                DoNotify("Size");
            }
        }
        public string Progress
        {
            get => progress;
            set
            {
                progress = value;
                DoNotify("Progress");
            }
        }
    }
}
