/*
 * Static delegate and mode slots shared app-wide, so one part assigns a handler and any other part
 * invokes it without holding a reference.
 */
using System;

namespace DordaTia.CodeAssistant.Common
{
    class GlobalHandler
    {
        public static Action<bool> SetLoadMask { get; set; }

        public static Action<string> SetNavChanged { get; set; }

        public static Action<string, int> SetNewsChanged { get; set; }

        public static NetMode ObjMode { get; set; }

        public static Action SetNavNull { get; set; }
    }
}
