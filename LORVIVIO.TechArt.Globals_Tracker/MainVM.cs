/*
 * Holds the list of names the window shows, a search-filtered copy of it and the selected index.
 * Search text from the window rebuilds FilteredList from GlobalList with a case-insensitive
 * substring match. UpdateFilteredList sorts GlobalList and resets the filter to show every entry.
 * KillGlobal runs one fixed MaxScript command through MaxscriptSDK.
 */
using ManagedServices;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace LORVIVIO.TechArt.Globals_Tracker
{
    public class MainVM : ObservableObject
    {
        public ObservableCollection<string> GlobalList { get; set; }
        public ObservableCollection<string> FilteredList { get; set; }

        private int selectedIdx;
        public int SelectedIdx
        {
            get
            {
                return this.selectedIdx;
            }
            set
            {
                // PropertyChanged is raised only when the new index differs from the stored one.
                SetAndNotify(ref this.selectedIdx, value, () => this.SelectedIdx);
            }
        }

        public MainVM()
        {
            GlobalList = new ObservableCollection<string>();
            FilteredList = new ObservableCollection<string>();
        }

        public void textChanged(string text)
        {
            Console.WriteLine(text);
            FilteredList.Clear();
            foreach (string item in this.GlobalList)
            {
                // Both sides are lowercased, so the text "ab" keeps "Tabs"; an empty search keeps
                // every item.
                if (item.ToLower().Contains(text.ToLower()) || text == "")
                {
                    FilteredList.Add(item);
                }
            }
        }

        public void KillGlobal()
        {
            Console.WriteLine("!");
            MaxscriptSDK.ExecuteMaxscriptCommand("LORVIVIO_Struct.RSTA_Kill_Globals()");
        }

        public void UpdateFilteredList()
        {
            // Sort GlobalList Alphabetically
            var sortedList = GlobalList.OrderBy(i => i).ToList();

            // The collections are cleared and refilled in place rather than replaced, so bound
            // views keep the same instances and receive change notifications; the property setters
            // raise none.
            GlobalList.Clear();
            FilteredList.Clear();

            foreach (var item in sortedList)
            {
                GlobalList.Add(item);
            }

            // After this, FilteredList holds every entry in sorted order, whatever text the search
            // box currently holds.
            foreach (var item in this.GlobalList)
            {
                FilteredList.Add(item);
            }
        }

    }
}
