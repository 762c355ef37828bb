using System.Collections.ObjectModel;

namespace ColorfulDiskCleanDeskTop
{
    /// <summary>
    /// Data source of the list view: the rows of the folder shown.
    /// </summary>
    public class StoreData
    {
        public class ViewItemCollection : ObservableCollection<viewItem>
        {
            public void clear()
            {
                Clear();
            }
        }

        public ViewItemCollection Collection = new ViewItemCollection();
    }
}
