using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;

namespace Belrelio.Drawing.UI
{
    /// <summary>
    /// The find pane of a document: searches the text of the elements of the current page (or of
    /// the selection) and selects the element of the current result.
    /// </summary>
    public class FindModel : ChildViewModel<DocumentModelBase>
    {
        private string text;
        private bool matchCase;
        private bool matchWholeWord;
        private bool useRegularExpressions;
        private bool inSelection;
        private FindResult selectedResult;

        public FindModel(IContainer container, DocumentModelBase parent)
            : base(container, parent)
        {
            Strings = new FindStrings();
        }

        public FindStrings Strings { get; private set; }

        public string Text
        {
            get { return text; }
            set { SetProperty(ref text, value); UpdateCommands(); }
        }

        public bool MatchCase
        {
            get { return matchCase; }
            set { SetProperty(ref matchCase, value); }
        }

        public bool MatchWholeWord
        {
            get { return matchWholeWord; }
            set { SetProperty(ref matchWholeWord, value); }
        }

        public bool UseRegularExpressions
        {
            get { return useRegularExpressions; }
            set { SetProperty(ref useRegularExpressions, value); }
        }

        public bool InSelection
        {
            get { return inSelection; }
            set { SetProperty(ref inSelection, value); }
        }

        public ObservableCollection<FindResult> Results { get; } = new ObservableCollection<FindResult>();

        public bool HasResults
        {
            get { return Results.Count > 0; }
        }

        public int ResultCount
        {
            get { return Results.Count; }
        }

        /// <summary>
        /// One-based position of the selected result; 0 when none is selected.
        /// </summary>
        public int ResultIndex
        {
            get { return Results.IndexOf(selectedResult) + 1; }
        }

        /// <summary>
        /// Selecting a result selects its element in the document.
        /// </summary>
        public FindResult SelectedResult
        {
            get { return selectedResult; }
            set
            {
                if (SetProperty(ref selectedResult, value))
                {
                    RaisePropertyChanged(nameof(ResultIndex));
                    if (value != null)
                    {
                        ParentModel.SelectionService.Select(value.Element, SelectionMode.Set);
                    }
                    UpdateCommands();
                }
            }
        }

        [Command]
        public void Find()
        {
            var scope = InSelection
                ? ParentModel.SelectionService.Selection.OfType<IDrawingElement>().ToList()
                : ParentModel.ViewModel.GetRootElement().Elements.Cast<IDrawingElement>().ToList();

            var found = new List<FindResult>();
            var regex = String.IsNullOrEmpty(Text) ? null : CreateRegex();
            if (regex != null)
            {
                // An element matches by its text; the children of groups and layers are searched too.
                foreach (var element in scope.GetItemsInTree())
                {
                    string elementText = (element as IEditableText)?.Text;
                    if (!String.IsNullOrEmpty(elementText) && regex.IsMatch(elementText))
                    {
                        found.Add(new FindResult(element, elementText));
                    }
                }
            }

            Results.Clear();
            foreach (var result in found)
            {
                Results.Add(result);
            }
            RaisePropertyChanged(nameof(HasResults));
            RaisePropertyChanged(nameof(ResultCount));
            SelectedResult = Results.FirstOrDefault();
        }

        public bool FindIsEnabled()
        {
            return !String.IsNullOrEmpty(Text);
        }

        /// <summary>
        /// Moves to the next result, from the last back to the first.
        /// </summary>
        [Command]
        public void FindNext()
        {
            if (Results.Count > 0)
            {
                SelectedResult = Results[(Results.IndexOf(SelectedResult) + 1) % Results.Count];
            }
        }

        public bool FindNextIsEnabled()
        {
            return Results.Count > 0;
        }

        /// <summary>
        /// Moves to the previous result, from the first round to the last.
        /// </summary>
        [Command]
        public void FindPrevious()
        {
            if (Results.Count > 0)
            {
                int index = Results.IndexOf(SelectedResult) - 1;
                SelectedResult = Results[index < 0 ? Results.Count - 1 : index];
            }
        }

        public bool FindPreviousIsEnabled()
        {
            return Results.Count > 0;
        }

        private Regex CreateRegex()
        {
            string pattern = UseRegularExpressions ? Text : Regex.Escape(Text);
            if (MatchWholeWord)
            {
                pattern = @"\b" + pattern + @"\b";
            }
            try
            {
                return new Regex(pattern, MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
            }
            catch (ArgumentException)
            {
                // A pattern that does not parse finds nothing.
                return null;
            }
        }
    }

    /// <summary>
    /// An element that matched the search, with the text that matched.
    /// </summary>
    public class FindResult
    {
        public FindResult(IDrawingElement element, string description)
        {
            Element = element;
            Description = description;
        }

        public IDrawingElement Element { get; private set; }

        public string Description { get; private set; }
    }

    /// <summary>
    /// The captions of the find pane, from the "Find" section of the localized strings.
    /// </summary>
    public class FindStrings
    {
        private static string Get(string name, string defaultValue)
        {
            return LocalizationService.Current?.GetString("Find", name, defaultValue) ?? defaultValue;
        }

        public string MatchCase => Get(nameof(MatchCase), "Match case");

        public string MatchWholeWord => Get(nameof(MatchWholeWord), "Match whole word");

        public string UseRegularExpressions => Get(nameof(UseRegularExpressions), "Use regular expressions");

        public string Selection => Get(nameof(Selection), "In selection");
    }
}
