// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the view-model base, the
// autocomplete box and the filtering hook that part 005 overrides.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Windows.Controls
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    public enum TextSearchMode
    {
    }

    /// <summary>
    /// Chooses the items an autocomplete box offers for the typed text; the stand-in offers all.
    /// </summary>
    public class FilteringBehavior
    {
        public virtual IEnumerable<object> FindMatchingItems(string searchText, IList items, IEnumerable<object> escapedItems, string textSearchPath, TextSearchMode textSearchMode) =>
            items.Cast<object>();
    }

    /// <summary>
    /// A text box that offers the items its filtering behaviour matches.
    /// </summary>
    public class RadAutoCompleteBox : Selector
    {
        public FilteringBehavior FilteringBehavior { get; set; }
    }
}
