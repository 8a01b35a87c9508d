// Test helper: stands in for WPF's System.Windows.MessageBox, which can't load under Mono.
// Only the one call the models make, Show(string); it writes the text to the console.
using System;

namespace System.Windows
{
    static class MessageBox
    {
        public static void Show(string messageBoxText)
        {
            Console.WriteLine(messageBoxText);
        }
    }
}
