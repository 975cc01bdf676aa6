/*
 * Carries the current search text from S1SearchGrid to handlers of its SearchTextChanged event.
 */
using System;

namespace Infrastructure.Softone.Presentation
{
    internal class SearchTextChangedEventArgs : EventArgs
    {
        public SearchTextChangedEventArgs(string searchText)
        {
            SearchText = searchText;
        }
        public string SearchText { get; }
    }
}
