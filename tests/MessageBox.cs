// Test helper: stands in for WPF's System.Windows.MessageBox, which can't load under Mono.
// Only the calls the models make, Show(string) and Show(string, string); they write the text to the console.
using System;

namespace System.Windows
{
    static class MessageBox
    {
        public static void Show(string messageBoxText)
        {
            Console.WriteLine(messageBoxText);
        }

        public static void Show(string messageBoxText, string caption)
        {
            Console.WriteLine(caption + ": " + messageBoxText);
        }
    }
}
