/*
 * Scans a user-chosen folder into a tree of Item nodes on a BackgroundWorker and draws it on
 * myCanvas as a centre disc with up to four rings of sectors sized by each child's share of bytes.
 * pickFolder resets state and starts the worker; createItemTree builds the tree off the UI thread,
 * and refresh draws it once the worker completes. Clicks on sectors or list rows change MainItem
 * and redraw through selectFolderOrFile, with FolderAndFileToShape mapping each drawn Path back to
 * its Item. Dragging a sector or row into the delete area takes the item out of the in-memory tree
 * and queues it in the paired lists DragItemsList and DeleteItemList, which Button_Click deletes
 * from disk.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using Path = System.Windows.Shapes.Path;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.ComponentModel;
using Microsoft.Win32;
using ColorfulDiskClean;



namespace ColorfulDiskCleanDeskTop
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        //全局变量
        private Storyboard StoryBoard=null;//ListView到TextBox的动画

        /// <summary>
        /// Window-relative point recorded on PreviewMouseDown over the list; PreviewMouseMove
        /// compares it with the system minimum drag distances before starting a drag-and-drop of
        /// the selected row.
        /// </summary>
        protected Point m_DragStartPoint;//删除图标ListView

        /// <summary>
        /// Pointer position inside the pressed Path, taken in MyPath_MouseDown and subtracted on
        /// every move so the shape stays under the same grab point instead of jumping its corner to
        /// the cursor.
        /// </summary>
        private Point offset;//拖拽图形时鼠标相对图形的位置

        /// <summary>
        /// Root of the scanned tree. Its RePath holds the full folder path while each descendant
        /// created by createItemTree holds only a backslash plus its own name, so getItemFullPath
        /// rebuilds paths by walking up to this node. The same instance is reused across scans and
        /// emptied by cleanUp.
        /// </summary>
        public Item RootItem = new Item();//根项目节点
        /// <summary>
        /// Item drawn as the centre disc and listed in the view. pickFolder points it at RootItem;
        /// clicking a folder moves it down, and clicking the centre disc moves it back to the
        /// parent.
        /// </summary>
        public Item MainItem = new Item();//当前进入的项目,一开始是根项目
        public DirectoryInfo Rootfolder;//根目录
        /// <summary>
        /// Backing list for name lookups from the list view: index 0 holds the item being shown,
        /// followed by its children in display order. The single-click handler skips a match at
        /// index 0 for that reason.
        /// </summary>
        public ObservableCollection<Item> items = new ObservableCollection<Item>();//显示列表
        /// <summary>
        /// Rows bound to ItemListView when the full collection has ten or more entries: up to the
        /// first ten rows, followed by one marker row when more exist.
        /// </summary>
        public ObservableCollection<viewItem> PartialList = new ObservableCollection<viewItem>();//显示的列表
        //hashTable用来储存图形对象
        public Dictionary<Path, Item> FolderAndFileToShape = new Dictionary<Path, Item>();
       
        /// <summary>
        /// Items queued for deletion from disk. They pair by index with the rows in DeleteItemList:
        /// Button_Click removes position n from both lists, and showDeleteList_SelectionChanged
        /// uses a row's index in DeleteItemList to find its item here.
        /// </summary>
        public  ObservableCollection<Item> DragItemsList = new ObservableCollection<Item>();//无序删除文件(容器)
        /// <summary>
        /// Display rows for the queued items, bound to showDeleteList; see DragItemsList for the
        /// index pairing.
        /// </summary>
        public ObservableCollection<viewItem> DeleteItemList = new ObservableCollection<viewItem>();//用于listview显示remove


        //拖拽
        public bool DragFlag = false;
        /// <summary>
        /// IsMouseDown is true between a press on a sector and the first move or the release. The
        /// first move with it set turns on DragFlag, which stays on until MyPath_MouseUp handles
        /// the release or DragDelete_PreviewDrop handles a list drop.
        /// </summary>
        public bool IsMouseDown = false;
        /// <summary>
        /// Set when a release lands inside the bounds of DragCanvas, or when a list row is dropped
        /// on the delete area; it selects the queueing path over the snap-back path in
        /// MyPath_MouseUp.
        /// </summary>
        public bool IsInDesFlag = false;
        /// <summary>
        /// Tells the next selectFolderOrFile call that a sector drag ended outside the delete area,
        /// so AddDragItem is put back into the tree before the rings are drawn.
        /// </summary>
        public bool StopDragFlag = false;
        /// <summary>
        /// True while a list-view drag-and-drop is in progress; cleared on drop, on a release with
        /// no drop, and when the pointer leaves the list.
        /// </summary>
        protected bool m_IsDraging = false;
        /// <summary>
        /// Item under the dragged sector or dropped row. While it is non-null, selectFolderOrFile
        /// keeps the canvas contents and removes this item from the tree before redrawing.
        /// </summary>
        public Item DragItem = null;//文件夹或文件
        /// <summary>
        /// Item whose sector was dragged and then released outside the delete area;
        /// selectFolderOrFile re-adds it to the tree when StopDragFlag is set.
        /// </summary>
        public Item AddDragItem = null;//拉回图形
        public Path DragPath = null;
        /// <summary>
        /// Position of the dragged item among its parent's children, recorded when a sector drag
        /// starts so addItemToTree can reinsert it at the same place; -1 means append at the end.
        /// </summary>
        public int DragPosIndex = -1;
        public int DragCount = 0;


        //扫描
        public bool IsScanning = false;//,change to false if scaning was end
        
        /// <summary>
        /// Its Collection holds one viewItem row per child of the shown folder and is rebuilt by
        /// showItemInListview.
        /// </summary>
        private StoreData storeData = new StoreData();//listview数据源

        /// <summary>
        /// Single label reused for the centre size; createTextBlock removes and re-adds it on every
        /// redraw.
        /// </summary>
        private TextBlock textBlockToSize = new TextBlock();//放置根目录大小

        

        /// <summary>
        /// Runs iniTree off the UI thread; its completion handler runs back on the UI thread and
        /// draws the result.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backWork = new BackgroundWorker();
        /// <summary>
        /// Set by createItemTree once it sees a cancellation request; MyBackWork_DoWork turns it
        /// into e.Cancel so the completion handler takes the cancelled branch.
        /// </summary>
        public Boolean IsCancelBackWork = false;
        /// <summary>
        /// Running count of folders entered by createItemTree; the progress label text changes only
        /// when the count is a multiple of 50, e.g. at folders 50, 100 and 150.
        /// </summary>
        public int ScanFolderCount = 0;

        
#region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public MainWindow()
        {
            this.InitializeComponent();
            
            
            // The handlers are attached once and every scan reuses the same worker.
            // WorkerSupportsCancellation must be true, since CancelAsync in pickFolder throws
            // InvalidOperationException otherwise.
            backWork.DoWork += new DoWorkEventHandler(MyBackWork_DoWork);  
            backWork.RunWorkerCompleted += new RunWorkerCompletedEventHandler(MyBackWork_Completed);
            backWork.WorkerSupportsCancellation = true;
     
}
#endregion
        /// <summary>
        /// 子线程开始，初始化文件树
        /// </summary>
        private void MyBackWork_DoWork(object sender, DoWorkEventArgs e)
        {
            // Builds the whole tree on the worker thread; from here the UI is touched only through
            // Dispatcher.Invoke inside createItemTree.
            iniTree();
            // createItemTree only returns early and sets the flag; setting e.Cancel here is what
            // makes RunWorkerCompletedEventArgs.Cancelled true in the completion handler.
            if (IsCancelBackWork)
            {
                e.Cancel = true;
            }
           
        }
        /// <summary>
        /// 子线程结束，刷新界面
        /// </summary>
        private void MyBackWork_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            // Exactly one of the three branches runs; an exception thrown inside DoWork arrives
            // here as e.Error rather than being raised on the UI thread.
            if (e.Error != null)
            {
                // A failed scan ends the scan too, so the next click can start a new one.
                IsScanning = false;
                IsCancelBackWork = false;
                MessageBox.Show(e.Error.Message, "Warn", MessageBoxButton.OK);
            }
            else if (e.Cancelled)
            {
                // A cancelled scan leaves its partial tree in RootItem undrawn; cleanUp discards
                // it when the next folder is picked.
                this.IsScanning = false;
                IsCancelBackWork = false;
                if (showScanFolderName.Text != null)
                {
                    this.showScanFolderName.Text = null;
                }
            }
            else
            {
                // Only a scan that ended without error or cancellation is drawn.
                refresh();
                IsScanning = false;
                IsCancelBackWork = false;
            }
          


        }
        /// <summary>
        /// 初始化文件树
        /// </summary>
        private void iniTree()
        {
            double rootFolderSize = 0;
            //主要的加载函数
            rootFolderSize=createItemTree(Rootfolder, RootItem, 0);
            // createItemTree returns the byte total under Rootfolder but sets sizes only on nodes
            // it creates, so the root's own size is set here.
            RootItem.setSize(rootFolderSize);

        }
        /// <summary>
        ///刷新界面控件
        /// </summary>
        private void refresh()
        {
            // Hides the progress label that createItemTree updated during the scan.
            this.showScanFolderName.Visibility = System.Windows.Visibility.Collapsed;
            double innerRadius = 0;
            double radius = 40;
            // An inner radius of 0 makes drawEllipse fill a solid disc of radius 40 for the root;
            // ring 0 starts where this disc ends.
            drawEllipse(innerRadius, radius, Colors.Black, RootItem);
            createTextBlock(RootItem.getSize());
            // Draws the root's descendants starting with ring 0, which spans radius 40 to 60.
            drawAllOfRootFolder(0, RootItem);
            this.HDD.Visibility = System.Windows.Visibility.Visible;
            this.showItemFullPath.Visibility = System.Windows.Visibility.Visible;
            this.showItemSize.Visibility = System.Windows.Visibility.Visible;
            // An empty folder gets only the centre disc and its size; the list stays unbound from
            // cleanUp.
            if (0 != RootItem.getChildren().Count)
            {
                // Orders the root's children through quickSort over the whole index range before
                // they are listed; the rings above were already drawn in the earlier order.
                RootItem.quickSort(0, RootItem.getChildren().Count()-1);
                List<Item> listItem = RootItem.getChildren();

                if (0 != items.Count)
                {
                    items.Clear();
                }

                // Index 0 of items is the shown item itself, followed by the children; the list
                // click handlers depend on this layout.
                items.Add(MainItem);

                //显示listview
                foreach (Item temp in listItem)
                {
                    viewItem viewItem = new viewItem();
                    double size = temp.getSize();
                    String sizeString = sizesToString(size);
                    String str = temp.getRePath();
                    // Children store RePath as a backslash plus a name, so cutting after the last
                    // backslash gives the bare name, e.g. \Photos gives Photos.
                    int index = str.LastIndexOf("\\");
                    int length = temp.getRePath().Length;
                    str = temp.getRePath().Substring(index + 1, length - index - 1);
                   
                    items.Add(temp);
                    viewItem.Name = str;
                    viewItem.Size = sizeString;
                    viewItem.SetImage(temp.getItemColor());
                    // Relies on cleanUp having emptied storeData.Collection and PartialList, which
                    // pickFolder does before opening the folder dialog.
                    storeData.Collection.Add(viewItem);
                }

                // The loop adds rows while i is below 10 and adds the marker only when an eleventh
                // row exists: 25 children show 10 rows plus the marker, while exactly 10 children
                // show 10 rows and no marker.
                if (10 <= storeData.Collection.Count())
                {
                    int i = 0;
                    foreach (viewItem vi in storeData.Collection)
                    {
                        if (10 == i)
                        {
                            viewItem viewI = new viewItem();
                            viewI.Name = "more folders or files";
                            viewI.SetImage(Colors.LightBlue);
                            PartialList.Add(viewI);

                            break;
                        }
                        else
                        {
                            PartialList.Add(vi);
                            i++;
                        }

                    }
                    ItemListView.DataContext = PartialList;
                }
                else
                {
                    // Setting null first forces the binding to update even when the same
                    // collection object is assigned again.
                    ItemListView.DataContext = null;
                    ItemListView.DataContext = storeData.Collection;
                }


            }
            // Shows the root's full path and formatted size; these run even when the root has no
            // children.
            showItemFullPath.DataContext = getItemFullPath(MainItem);
            showItemSize.DataContext = sizesToString(MainItem.getSize());

        
        }
        /// <summary>
        /// 清理数据和界面
        /// </summary>
        public void cleanUp()
        {
            
            // Clears everything a previous scan left behind: lookups, list data, drag references,
            // the tree, flags, then the UI. pickFolder calls it only when no scan is active.
            if (0 != FolderAndFileToShape.Count)
            {
                FolderAndFileToShape.Clear();
            }
            if (0 != PartialList.Count())
            {
                PartialList.Clear();
            }
            if (0 != storeData.Collection.Count())
            {
                storeData.Collection.clear();
            }
            if (0 != items.Count)
            {
                items.Clear();
            }
           
            if (DragItem != null)
            {
                DragItem = null;
            }
            if (AddDragItem != null)
            {
                AddDragItem = null;
            }

            // Releases the previous tree's children through FreeItem; skipped when the root has
            // none.
            if (0 != RootItem.getChildren().Count)
            {
                RootItem.FreeItem();
            }
            if (Rootfolder!= null)
            {
                Rootfolder = null;
            }

            
            if (IsCancelBackWork)
            {
                IsCancelBackWork = false;
            }
            if (IsScanning)
            {
                IsScanning = false;
            }
            // Both delete lists are cleared together so their index pairing starts fresh.
            if (0 != DeleteItemList.Count)//用于listview显示remove
            {
                DeleteItemList.Clear();
                DragItemsList.Clear();
            }
            // Unbinding the list and clearing myCanvas drop every drawn Path, matching the
            // FolderAndFileToShape entries cleared above.
            ItemListView.DataContext = null;
            //显示文件树清除
            myCanvas.Children.Clear();
            //清除影响的UI
            //扫描提示
            this.HDD.Visibility = System.Windows.Visibility.Collapsed;
            this.showItemSize.Visibility = System.Windows.Visibility.Collapsed;
            this.showItemFullPath.Visibility = System.Windows.Visibility.Collapsed;
            // Shows the progress label again for the next scan; refresh hides it once drawing
            // starts.
            if (showScanFolderName.Visibility == System.Windows.Visibility.Collapsed)
            {
                this.showScanFolderName.Visibility = System.Windows.Visibility.Visible;
            }

        }
        /// <summary>
        /// 选择文件夹
        /// </summary>
        private void pickFolder(object sender, RoutedEventArgs e)
        {
            
            // A pick while a scan runs offers cancellation instead of starting a second scan on
            // the busy worker.
            if (!IsScanning)
            {
                // cleanUp runs before the dialog opens, so even a dismissed dialog leaves the
                // window empty.
                cleanUp();
                ColorfulDiskClean.FolderDialog FolderDialogEx = new ColorfulDiskClean.FolderDialog();
                // Only a dialog result whose text equals OK starts a scan.
                if (FolderDialogEx.DisplayDialog().ToString().Equals("OK"))
                {
                    IsScanning = true;
                    Rootfolder = new DirectoryInfo(FolderDialogEx.Path);
                    //RootItem初始化

                    RootItem.setParent(null);
                    RootItem.setIsDir(true);
                    // The root keeps the full path as RePath and spans 0 to 360 degrees, so ring 0
                    // divides the whole circle among its children.
                    RootItem.setRePath(Rootfolder.FullName);
                    RootItem.setAngleStart(0);
                    RootItem.setAngleEnd(360);
                    // MainItem must be the same object as RootItem here, since several handlers
                    // compare the two by reference to detect the top level.
                    MainItem = RootItem;
                    //绑定工具提示
                    showFolderFullName.DataContext = null;
                    showFolderFullName.DataContext = MainItem.getRePath();
                    // Starts MyBackWork_DoWork on a pool thread and returns at once; IsScanning
                    // keeps further picks from starting another scan meanwhile.
                    backWork.RunWorkerAsync();
                }
                else
                {
                    IsScanning = false;
                }
            }
            else
            {
                // OK only requests cancellation; the worker stops at the next folder
                // createItemTree enters, and the completion handler then clears IsScanning.
                if (MessageBox.Show("You have scan a folder, wait a moment or stop it now?. ", "Warn", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    if (backWork.IsBusy)
                    {
                        backWork.CancelAsync();
                    }
                }


            }
        }
        /// <summary>
        /// 递归的建立文件树 
        /// </summary>
        /// <param name="folder"></param>
        public double createItemTree(DirectoryInfo folder, Item folderItem, int count)
        {
            // Checked on entry to every folder, so cancellation takes effect at the next folder
            // and each unvisited subtree contributes 0 bytes.
            if(backWork.CancellationPending)
            {
                IsCancelBackWork = true;
                return 0;
            }
            // count is incremented on entry and the recursive call below passes count + 1, so
            // layer numbers advance by two per level: the root's children get 1, their children 3,
            // the next level 5.
            ScanFolderCount++;
            count++;
            double doubleSize = 0;
            
            try
            {
                // Files are read before subfolders, so each folder lists its files first; an
                // UnauthorizedAccessException from either call jumps to the handler below.
                FileInfo[] files = folder.GetFiles();

                foreach (FileInfo file in files)
                {
                    Item item = new Item();
                    item.setParent(folderItem);
                    String fileName = "\\" + file.Name;
                    double fileSize = file.Length;
                    // Sizes are byte counts from FileInfo.Length, summed as doubles.
                    doubleSize += fileSize;
                    item.setRePath(fileName);
                    item.setSize(fileSize);
                    item.setIsDir(false);
                    item.setLayersCount(count);
                    item.setColor(0xa9, 0xa9, 0xa9);
                    folderItem.AddChildren(item);
                }


                DirectoryInfo[] dirs = folder.GetDirectories();
                foreach (DirectoryInfo dir in dirs)
                {
                    Item item = new Item();
                    item.setParent(folderItem);
                    String dirName = "\\" + dir.Name;
                    // The folder item is attached before recursing, so a denied subfolder can
                    // detach itself from this parent in its own exception handler.
                    folderItem.AddChildren(item);
                    item.setIsDir(true);
                    item.setLayersCount(count);
                    item.setRePath(dirName);
                    item.setColor(0x00, 0xe3, 0xc0);
                    // A subfolder's size is known only after its recursion returns, so it is set
                    // after the call and added to this folder's running total.
                    double dirSize = createItemTree(dir, item, count + 1);
                    doubleSize += dirSize;
                    item.setSize(dirSize);

                }

            }
            catch (UnauthorizedAccessException)
            {
                // A denied folder other than the root is detached from its parent and unparented,
                // so it is neither drawn nor listed; the root keeps whatever children were added
                // before the exception.
                if (folderItem != RootItem)
                {
                    if (folderItem.getparent() != null)
                    {
                        folderItem.getparent().removeChildren(folderItem);
                        folderItem.setParent(null);
                     }

                }
            }
            catch (DirectoryNotFoundException)
            {
                // A folder that disappeared after being listed is removed from its parent's
                // children.
                folderItem.getparent().removeChildren(folderItem);
            }

            // Dispatcher.Invoke blocks the worker until the UI thread runs the delegate, because
            // the TextBlock may only be touched by the thread that owns it.
            this.Dispatcher.Invoke(new Action(delegate
            {
                if (ScanFolderCount % 50 == 0)
                {
                    showScanFolderName.Text = folder.FullName;
                }


            }));
            // Returns this folder's total: its files plus the totals of its readable subfolders,
            // or 0 when cancellation was pending on entry.
            return doubleSize;

        }
        /// <summary>
        /// 层次遍历
        /// </summary>
        /// <param name="rCount"></param>
        /// <param name="Item"></param>
        public void drawAllOfRootFolder(int rCount, Item Item)
        {
            // count marks whether the current child is the first, which starts at angleStart; each
            // later child continues from lastAngle.
            int count = 0;
            double lastAngle = 0;//draw lastangle 

            double angleStart = 0;//draw start angle first
            double angleEnd = 360;//draw end angle first

            // Ring n spans radius 40 + 20n to 60 + 20n: ring 0 is 40 to 60, ring 3 is 100 to 120.
            double radius = 40;//draw firstradius now
            radius += 20 * rCount;
            double Radius = radius + 20;//draw tow radius now

            // Recursion stops at ring 4, so at most four rings surround the centre whatever the
            // depth of the tree.
            if (4 == rCount)
            {
                return;
            }
            else
            {
                if (0 != Item.getChildren().Count)//draw toplayers
                {
                    angleStart = Item.getAngleStart();
                    angleEnd = Item.getAngleEnd();
                    // A single child filling a parent that covers the full circle is drawn as a
                    // complete ring through drawEllipse, since a 360 degree sector in draw would
                    // start and end at the same point.
                    if (1 == Item.getChildren().Count && 0 == angleStart && 360 == angleEnd)
                    {
                        //project this folder on full circle
                        foreach (Item newItem in Item.getChildren())
                        {
                            if (newItem.getIsDir())
                            {
                                newItem.setColor(0x00, 0xe3, 0xc0);
                                // The child takes the full 0 to 360 range before recursion, so its
                                // own children again divide the whole circle.
                                drawEllipse(radius, Radius, Colors.LightBlue, newItem);
                                newItem.setAngleStart(0);
                                newItem.setAngleEnd(360);
                                drawAllOfRootFolder(rCount + 1, newItem);
                            }
                            else
                            {
                                drawEllipse(radius, Radius, Colors.DarkGray, newItem);
                                newItem.setAngleStart(0);
                                newItem.setAngleEnd(360);
                                newItem.setColor(0xa9, 0xa9, 0xa9);

                            }

                        }
                    }
                    else
                    {
                        foreach (Item newItem in Item.getChildren())
                        {
                            double doubleSize = newItem.getSize();
                            double tempSize = newItem.getparent().getSize();


                            // The child's share of the parent's size, in tenths truncated toward
                            // zero, picks a fixed color: a child holding 35% gives (int)3.5 = 3,
                            // shares under 20% give 0 or 1 and share one color, and a child
                            // holding the whole parent gives 10, which takes the default.
                            switch ((int)((doubleSize / tempSize) * 10))//when is zero then show color,check every other else
                            {
                                case
                                   0:
                                case 1:
                                    newItem.setColor(0xff, 0xf1, 0x00);
                                    break;
                                case 2: newItem.setColor(0x00, 0xa1, 0xff);
                                    break;
                                case 3: newItem.setColor(0xe4, 0x00, 0x7f);
                                    break;
                                case 4: newItem.setColor(0x8b, 0x00, 0xe3);
                                    break;
                                case 5: newItem.setColor(0x7e, 0xec, 0x3c);
                                    break;
                                case 6: newItem.setColor(0xec, 0x41, 0x3c);
                                    break;
                                case 7: newItem.setColor(0x15, 0x52, 0xff);
                                    break;
                                case 8: newItem.setColor(0x00, 0x99, 0x44);
                                    break;
                                case 9: newItem.setColor(0x00, 0xe3, 0xc0);
                                    break;
                                default: newItem.setColor(0x00, 0xe3, 0xc0);
                                    break;
                            }
                            // Children of any item other than RootItem are darkened by layer
                            // number, each layer multiplying every color component by a smaller
                            // factor; byte casts truncate, so a component of 200 at layer 3
                            // becomes 160 and 161 at layer 2 becomes 144.
                            if (Item != RootItem)
                            {
                                // With the layer numbers createItemTree assigns (1, 3, 5 and so
                                // on), the factors applied are 0.8, 0.6, 0.4 and 0.2, then 0.1
                                // beyond layer 9; layer 1 keeps its color.
                                switch (newItem.getLayersCount())
                                {
                                    case 0:
                                    case 1: break;
                                    //change color RGB times
                                    case 2:
                                        newItem.setColor((byte)(newItem.getItemColor().R * 0.9), (byte)(newItem.getItemColor().G * 0.9), (byte)(newItem.getItemColor().B * 0.9));
                                        break;
                                    case 3:
                                        newItem.setColor((byte)(newItem.getItemColor().R * 0.8), (byte)(newItem.getItemColor().G * 0.8), (byte)(newItem.getItemColor().B * 0.8));
                                        break;
                                    case 4:
                                        newItem.setColor((byte)(newItem.getItemColor().R * 0.7), (byte)(newItem.getItemColor().G * 0.7), (byte)(newItem.getItemColor().B * 0.7));
                                        break;
                                    case 5:
                                        newItem.setColor((byte)(newItem.getItemColor().R * 0.6), (byte)(newItem.getItemColor().G * 0.6), (byte)(newItem.getItemColor().B * 0.6));
                                        break;
                                    case 6:
                                        newItem.setColor((byte)(newItem.getItemColor().R * 0.5), (byte)(newItem.getItemColor().G * 0.5), (byte)(newItem.getItemColor().B * 0.5));
                                        break;
                                    case 7:
                                        newItem.setColor((byte)(newItem.getItemColor().R * 0.4), (byte)(newItem.getItemColor().G * 0.4), (byte)(newItem.getItemColor().B * 0.4));
                                        break;
                                    case 8:
                                        newItem.setColor((byte)(newItem.getItemColor().R * 0.3), (byte)(newItem.getItemColor().G * 0.3), (byte)(newItem.getItemColor().B * 0.3));
                                        break;
                                    case 9:
                                        newItem.setColor((byte)(newItem.getItemColor().R * 0.2), (byte)(newItem.getItemColor().G * 0.2), (byte)(newItem.getItemColor().B * 0.2));
                                        break;
                                    default: newItem.setColor((byte)(newItem.getItemColor().R * 0.1), (byte)(newItem.getItemColor().G * 0.1), (byte)(newItem.getItemColor().B * 0.1));
                                        break;
                                }
                            }
                            // Files take the fixed file color after the bucket and darkening
                            // steps, so only folders show share-based colors.
                            if (!newItem.getIsDir())
                            {
                                newItem.setColor(0xa9, 0xa9, 0xa9);
                            }
                            // The first child starts at the parent's start angle and lastAngle
                            // becomes its end: a parent spanning 90 to 270 with a child holding a
                            // quarter of its size gives 90 + 180 × 0.25 = 135.
                            if (0 == count)
                            {
                                lastAngle = angleStart + (angleEnd - angleStart) * (doubleSize / tempSize);
                                if (newItem.getIsDir())
                                {
                                    newItem.setAngleStart(angleStart);
                                    newItem.setAngleEnd(lastAngle);
                                    // Sectors narrower than one degree are not drawn but keep
                                    // their recorded angles, so later siblings still start after
                                    // them; folders recurse either way, so their children go
                                    // through the same test.
                                    if ((lastAngle - angleStart) >= 1)
                                    {
                                        draw(angleStart, lastAngle, radius, Radius, newItem.getItemColor(), newItem);
                                    }
                                }
                                else //if is a file
                                {
                                    newItem.setAngleStart(angleStart);
                                    newItem.setAngleEnd(angleEnd);
                                    if ((lastAngle - angleStart) >= 1)
                                    {
                                        draw(angleStart, lastAngle, radius, Radius, Colors.DarkGray, newItem);
                                    }
                                }
                                if (newItem.getIsDir())
                                {
                                    drawAllOfRootFolder(rCount + 1, newItem);
                                }

                                count++;

                            }
                            else
                            {
                                // Each later child spans the parent's span times its share and
                                // starts where the previous child ended; continuing the example, a
                                // next child holding half the size spans 90 degrees, from 135 to
                                // 225, and lastAngle moves only after the recursion.
                                double changeSize = (angleEnd - angleStart) * (doubleSize / tempSize);
                                if (newItem.getIsDir())
                                {

                                    newItem.setAngleStart(lastAngle);
                                    newItem.setAngleEnd(lastAngle + changeSize);
                                    if (changeSize >= 1)
                                    {
                                        draw(lastAngle, lastAngle + changeSize, radius, Radius, newItem.getItemColor(), newItem);
                                    }
                                }
                                else //if is a file
                                {
                                    newItem.setAngleStart(lastAngle);
                                    newItem.setAngleEnd(lastAngle + changeSize);
                                    if (changeSize >= 1)
                                    {
                                        draw(lastAngle, lastAngle + changeSize, radius, Radius, Colors.DarkGray, newItem);
                                    }
                                }
                                if (newItem.getIsDir())
                                {
                                    drawAllOfRootFolder(rCount + 1, newItem);
                                }
                                lastAngle += changeSize;

                            }
                        }
                    }
               
                }
                
            
            }
            return;
        }
        /// <summary>
        /// 画中心圆圈
        /// </summary>
        /// <param name="radius"></param>
        /// <param name="Radius"></param>
        /// <param name="color"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public void drawEllipse(double radius, double Radius,Color color,Item item)
        {

            Path path = new Path();
            path.Stroke = new SolidColorBrush(Colors.Black);
            path.StrokeThickness = 1;
            path.Fill = new SolidColorBrush(color);

            // Two concentric circles grouped with EvenOdd fill paint only the band between them:
            // radii 40 and 60 give a ring, while an inner radius of 0 gives a solid disc.
            GeometryGroup geometryGroup = new GeometryGroup();
            EllipseGeometry EllipseGeometryOne = new EllipseGeometry();
            EllipseGeometryOne.Center = new Point(0, 0);
            EllipseGeometryOne.RadiusX = radius;
            EllipseGeometryOne.RadiusY = radius;

            EllipseGeometry EllipseGeometryTwo = new EllipseGeometry();
            EllipseGeometryTwo.Center = new Point(0, 0);
            EllipseGeometryTwo.RadiusX = Radius;
            EllipseGeometryTwo.RadiusY = Radius;

            geometryGroup.FillRule = FillRule.EvenOdd;
            geometryGroup.Children.Add(EllipseGeometryOne);
            geometryGroup.Children.Add(EllipseGeometryTwo);

            path.Data = geometryGroup;
            // Registered before any events fire, so the handlers can resolve the hovered or
            // clicked Path back to its Item.
            FolderAndFileToShape.Add(path, item);
            // The root's centre disc gets no mouse handlers. A centre disc for another MainItem
            // gets hover and release handlers only, so it cannot be dragged and a click on it
            // moves up to the parent in MyPath_MouseUp.
            if (item != RootItem)
            {
                path.MouseEnter += new MouseEventHandler(gotFocus_MyPath);
                path.MouseLeave += new MouseEventHandler(lostFocus_MyPath);
                path.MouseLeftButtonUp += new MouseButtonEventHandler(MyPath_MouseUp);
                // Full-ring children from the single-child case can be pressed and dragged like
                // ordinary sectors.
                if (item != MainItem)
                {
                    path.MouseLeftButtonDown += new MouseButtonEventHandler(MyPath_MouseDown);
                    path.MouseMove += new MouseEventHandler(MyPath_MouseMove);
                    path.MouseLeftButtonUp += new MouseButtonEventHandler(MyPath_MouseUp);
                }
            }


            myCanvas.Children.Add(path);
        }
        /// <summary>
        /// 画文件树每个节点的路径
        /// </summary>
        /// <param name="angleOne"></param>
        /// <param name="angleTwo"></param>
        /// <param name="radiusOne"></param>
        /// <param name="radiusTwo"></param>
        /// <param name="color"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public void draw(double angleOne, double angleTwo, double radiusOne, double radiusTwo, Color color, Item item)
        {
            Path path = new Path();
            path.Stroke = new SolidColorBrush(Colors.Black);
            path.StrokeThickness = 1;
            path.Fill = new SolidColorBrush(color);

            //画路径
            PathFigure pathFigure = new PathFigure();

            // Angles arrive in degrees and are converted to radians for Math.Cos and Math.Sin;
            // sweepAngle stays in degrees for the large-arc test.
            double sweepAngle = angleTwo - angleOne;
            angleOne = (Math.PI * angleOne) / 180;
            angleTwo = (Math.PI * angleTwo) / 180;


            // Four corners of the sector: inner and outer radius at the start angle, then outer
            // and inner radius at the end angle. Angle 0 lies on the positive X axis, and because
            // WPF's Y axis points down, growing angles move clockwise on screen.
            double firstPointX = radiusOne * Math.Cos(angleOne);
            double firstPointY = radiusOne * Math.Sin(angleOne);

            double lineRTPointX = radiusTwo * Math.Cos(angleOne);
            double lineRTPointY = radiusTwo * Math.Sin(angleOne);

            double arcROTPointX = radiusTwo * Math.Cos(angleTwo);
            double arcROTPointY = radiusTwo * Math.Sin(angleTwo);

            double lineROPointX = radiusOne * Math.Cos(angleTwo);
            double lineROPointY = radiusOne * Math.Sin(angleTwo);
            pathFigure.StartPoint = new Point(firstPointX, firstPointY);

            LineSegment linePRTSegment = new LineSegment();
            linePRTSegment.Point = new Point(lineRTPointX, lineRTPointY);

            // Outline order: line outward, clockwise arc along the outer circle, line inward, then
            // a counterclockwise arc along the inner circle back to the start, closing the band.
            ArcSegment arcRTOSegment = new ArcSegment();
            arcRTOSegment.Size = new Size(radiusTwo, radiusTwo);
            arcRTOSegment.SweepDirection = SweepDirection.Clockwise;
            // Between two points an arc can go the short or the long way round; IsLargeArc picks
            // the long one for sweeps of 180 degrees or more, e.g. a 270 degree sector.
            if (sweepAngle >= 180)
            {
                arcRTOSegment.IsLargeArc = true;
            }
            arcRTOSegment.Point = new Point(arcROTPointX, arcROTPointY);

            LineSegment lineROPSegment = new LineSegment();
            lineROPSegment.Point = new Point(lineROPointX, lineROPointY);

            ArcSegment arcROPSegment = new ArcSegment();
            arcROPSegment.Size = new Size(radiusOne, radiusOne);
            arcROPSegment.SweepDirection = SweepDirection.Counterclockwise;
            if (sweepAngle >= 180)
            {
                arcROPSegment.IsLargeArc = true;
            }
            arcROPSegment.Point = new Point(firstPointX, firstPointY);

            pathFigure.Segments.Add(linePRTSegment);
            pathFigure.Segments.Add(arcRTOSegment);
            pathFigure.Segments.Add(lineROPSegment);
            pathFigure.Segments.Add(arcROPSegment);

            PathGeometry pathGeometry = new PathGeometry();
            pathGeometry.Figures.Add(pathFigure);
            path.Data = pathGeometry;
            path.Visibility = System.Windows.Visibility.Visible;

            path.IsManipulationEnabled = true;

            path.MouseLeftButtonDown += new MouseButtonEventHandler(MyPath_MouseDown);
            path.MouseMove += new MouseEventHandler(MyPath_MouseMove);
            path.MouseLeftButtonUp += new MouseButtonEventHandler(MyPath_MouseUp);


            path.MouseEnter += new MouseEventHandler(gotFocus_MyPath);
            path.MouseLeave += new MouseEventHandler(lostFocus_MyPath);

            myCanvas.Children.Add(path);
            // Each sector Path is mapped to its Item so the mouse handlers can tell which item it
            // shows.
            FolderAndFileToShape.Add(path, item);
        }
        /// <summary>
        /// 鼠标左键抬起
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void MyPath_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing the capture taken in MyPath_MouseDown lets mouse events go back to
            // whatever lies under the pointer.
            Path thisPath = sender as Path;
            IsMouseDown = false;
            thisPath.ReleaseMouseCapture();
            //拖拽部分
            if (DragFlag)
            {
                // The drop test uses the pointer position relative to DragCanvas: a release counts
                // as inside when x lies from 0 to ActualWidth and y from 0 to ActualHeight of that
                // canvas.
                double x = e.GetPosition(DragCanvas).X;
                double y = e.GetPosition(DragCanvas).Y;

                if ((x >= 0 && x <= DragCanvas.ActualWidth) && (y >= 0 && y <= DragCanvas.ActualHeight))
                {
                    IsInDesFlag = true;
                }
                //松开鼠标在删除区间外的
                if (!IsInDesFlag)
                {
                    //选择文件树节点后直接取消图形的拖拽，图形归回原位，显示还原
                    Canvas.SetLeft(thisPath, 0);
                    Canvas.SetTop(thisPath, 0);
                    // MyPath_MouseMove already took DragItem out of the tree when the drag began;
                    // handing it over as AddDragItem with StopDragFlag set makes
                    // selectFolderOrFile put it back and redraw the rings.
                    AddDragItem = DragItem;//意为拉回图形
                    IsMouseDown = false;
                    DragFlag = false;
                    e.Handled = true;
                    DragPath = null;
                    DragItem = null;

                    StopDragFlag = true;
                    selectFolderOrFile(MainItem);
                }
                else
                {
                    DragPosIndex = -1;
                    // When this Path is no longer in FolderAndFileToShape, as after the redraw in
                    // MyPath_MouseMove, DragItem keeps the item recorded when the drag began.
                    if (FolderAndFileToShape.ContainsKey(thisPath))
                    {
                        FolderAndFileToShape.TryGetValue(thisPath, out DragItem);
                    }
                    // Hidden rather than removed; it stays on myCanvas until a later
                    // selectFolderOrFile clears the canvas.
                    thisPath.Visibility = System.Windows.Visibility.Collapsed;
                    if (!DragItemsList.Contains(DragItem))
                    {
                        DragItemsList.Add(DragItem);
                    }
                    // The queued row shows the item's RePath, which for a non-root item is a
                    // backslash plus its name.
                    viewItem item = new viewItem();
                    item.Size = sizesToString(DragItem.getSize());
                    item.SetImage(DragItem.getItemColor());
                    item.Name = DragItem.getRePath();
                    if (!DeleteItemList.Contains(item))
                    {
                        DeleteItemList.Add(item);
                    }
                    showDeleteList.DataContext = DeleteItemList;
                    //引用，过引用后，必须设置null
                    DragPath = null;
                    DragItem = null;
                    IsInDesFlag = false;
                    DragFlag = false;
                    // The summary totals the bytes of every queued item, not only the one just
                    // dropped, and the wording switches to plural when more than one is queued.
                    double size = 0;
                    foreach (Item temp in DragItemsList)
                    {
                        size += temp.getSize();

                    }
                    if (1 < DragItemsList.Count)
                    {
                        showFilesName.FontSize = 10;
                        showFilesName.Text = DragItemsList.Count + " files or folders will delete and sum of sizes is " + sizesToString(size);
                    }
                    else
                    {
                         showFilesName.FontSize = 10;
                         showFilesName.Text = DragItemsList.Count + " file or folder will delete and sum of sizes is " + sizesToString(size);
                    }

                    // Rebuilds the list for the centre item, whose children no longer include the
                    // dropped item.
                    showItemInListview(MainItem);//显示当前项目
                    ItemListView.DataContext = null;
                    if (10 <= storeData.Collection.Count())
                    {
                        int i = 0;
                        foreach (viewItem vi in storeData.Collection)
                        {
                            if (10 == i)
                            {
                                viewItem viewI = new viewItem();
                                viewI.Name = "More folders or files";
                                viewI.SetImage(Colors.LightBlue);
                                PartialList.Add(viewI);

                                break;
                            }
                            else
                            {
                                PartialList.Add(vi);
                                i++;
                            }

                        }
                        ItemListView.DataContext = PartialList;
                    }
                    else
                    {
                        ItemListView.DataContext = null;
                        ItemListView.DataContext = storeData.Collection;
                    }

                    showItemFullPath.DataContext = getItemFullPath(MainItem);
                    showItemSize.DataContext = sizesToString(MainItem.getSize());
                } 

            }
            else
            {
                // With no drag in progress the release is a click, and the Path is resolved to its
                // Item through FolderAndFileToShape.
                if (FolderAndFileToShape.ContainsKey(thisPath))
                {
                    Item item;
                    FolderAndFileToShape.TryGetValue(thisPath, out item);
                    //画文件夹及文件的轮廓
                    if (item.getIsDir())
                    {
                        // Clicking the current centre goes up one level unless it is the root;
                        // clicking any other folder makes it the new centre. Files leave MainItem
                        // unchanged.
                        if (item == MainItem)
                        {
                            if (item == RootItem)
                            {
                                //do nothing
                            }
                            else
                            {
                                MainItem = item.getparent();
                            }

                        }
                        else {

                            MainItem = item;
                        }
                        
                    }

                    if (item.getIsDir())
                    {
                        selectFolderOrFile(MainItem);
                    }
                    else //文件不变
                    {
                        // A file has no children to list, so the list is unbound and only its path
                        // and size are shown.
                        ItemListView.DataContext = null;
                        showItemFullPath.DataContext = getItemFullPath(item);
                        showItemSize.DataContext = sizesToString(item.getSize());
                    }
                }

            }

        }
        /// <summary>
        /// 鼠标左键按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void MyPath_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only marks the press and records the grab point; dragging begins in MyPath_MouseMove
            // on the first move while the button is down.
            IsMouseDown = true;
            Path thisPath = sender as Path;
            offset = e.GetPosition(thisPath);
            // Capturing the mouse keeps move and release events coming to this Path even when the
            // pointer leaves it, which the drop test against DragCanvas depends on.
            thisPath.CaptureMouse();
            e.Handled = true;



        }
        /// <summary>
        /// 图标鼠标移动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void MyPath_MouseMove(object sender, MouseEventArgs e)
        {
            // The first move after a press starts a drag; DragFlag stays set for later moves after
            // IsMouseDown is cleared below.
            if (IsMouseDown)
            {
                DragFlag = true;
            }
            if (DragFlag)
            {
                Path thisPath = sender as Path;
                // The position is relative to the moving Path itself, so later moves combine it
                // with the Path's current Canvas offset.
                Point ptNow = e.GetPosition(thisPath);
                if (IsMouseDown)
                {

                    // On the first move Canvas.Left and Canvas.Top are set explicitly; left unset
                    // they read as NaN, which the relative update in the else branch could not
                    // use.
                    Canvas.SetLeft(thisPath, ptNow.X - offset.X);
                    Canvas.SetTop(thisPath, ptNow.Y - offset.Y);

                    IsMouseDown = false;
                    // Strips myCanvas down to the dragged Path alone, removing the centre disc,
                    // the size label and every other sector.
                    while (1 != myCanvas.Children.Count)//true until only one  left
                    {

                        // j points at the first child still kept, and removing at j shifts the
                        // rest down. With children A, P, B and P dragged: i = 0 removes A, i = 1
                        // finds P and moves j to 1, i = 2 removes B, leaving only P.
                        for (int count = myCanvas.Children.Count, i = 0, j = 0; i < count; i++)//each time shows different points
                        {
                            if (myCanvas.Children[j] != thisPath)
                            {
                                myCanvas.Children.Remove(myCanvas.Children[j]);
                            }
                            else
                            {
                                j++;
                            }
                        }

                        // DragItem is read from the mapping while FolderAndFileToShape still holds
                        // this Path's entry; the redraw below rebuilds the mapping.
                        if (FolderAndFileToShape.ContainsKey(thisPath) && myCanvas.Children.Count == 1)
                        {
                            FolderAndFileToShape.TryGetValue(thisPath, out DragItem);
                            
                            // A Path mapped to the centre item is not taken out of the tree.
                            if (DragItem != MainItem)
                            {
                                DragPosIndex = 0;

                                // Counts the siblings before DragItem in its parent's children,
                                // e.g. the third child gives 2, so a cancelled drag can reinsert
                                // it at the same index.
                                foreach (Item item in DragItem.getparent().getChildren())//可以得到拉浆图形预储存的DragItem的索引位置
                                {
                                    if (item == DragItem)
                                    {
                                        break;
                                    }
                                    DragPosIndex++;
                                }

                                // With DragItem set, selectFolderOrFile keeps the dragged Path on
                                // the canvas, removes the item from the tree and redraws the rings
                                // and centre size without it.
                                selectFolderOrFile(MainItem);

                            }
                            break;
                        }

                    }


                }
                else
                {
                    // Later moves add the pointer position inside the Path to its current offset
                    // and subtract the grab point: Left 100, pointer at X 12 in the Path and
                    // offset X 5 give a new Left of 107.
                    Canvas.SetLeft(thisPath, ptNow.X + (double)(thisPath.GetValue(Canvas.LeftProperty)) - offset.X);
                    Canvas.SetTop(thisPath, ptNow.Y + (double)(thisPath.GetValue(Canvas.TopProperty)) - offset.Y);
                }
            }


        }
        /// <summary>
        /// 鼠标移入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gotFocus_MyPath(object sender, MouseEventArgs e)
        {
            Path thisPath = sender as Path;

            this.Cursor = Cursors.Hand;

            // Each hover builds a new storyboard that pulses the Path's opacity from 1 to 0.5 and
            // back, a four-second cycle with the two-second duration and AutoReverse.
            StoryBoard = new Storyboard();

            DoubleAnimation da = new DoubleAnimation();//用于创建Double动画对象
           

            da.AutoReverse = true;//设置动画是否应按与原方向相反的方向播放。
            da.From = 1;//起始值
            da.To = 0.5;//结束值
            da.Duration = new Duration(TimeSpan.FromSeconds(2));//设置动画的持续时间
            // A repeat behavior of one day keeps the pulse running until lostFocus_MyPath stops
            // it.
            da.RepeatBehavior = new RepeatBehavior(new TimeSpan(1, 0,0,0));//设置动画应如何重复
            

            StoryBoard.Children.Add(da);//将动画添加到Storyboard对象中

            Storyboard.SetTarget(da, thisPath);//设置动画对象   

            Storyboard.SetTargetProperty(da, new PropertyPath("Opacity", thisPath));

            StoryBoard.Begin();//动画开始



            Item showItem = new Item();
            // A Path missing from the mapping leaves showItem as the new Item created above.
            if (FolderAndFileToShape.ContainsKey(thisPath))
            {
                FolderAndFileToShape.TryGetValue(thisPath, out showItem);
            }
            // Outside a drag, hovering previews the hovered item's children, path and size; during
            // a drag the list and labels show the dragged item instead.
            if (!DragFlag)
            {
                showItemInListview(showItem);
                ItemListView.DataContext = null;
                if (10 <= storeData.Collection.Count())
                {
                    int i = 0;
                    foreach (viewItem vi in storeData.Collection)
                    {
                        if (10 == i)
                        {
                            viewItem viewI = new viewItem();
                            viewI.Name = "more folders or files";
                            viewI.SetImage(Colors.LightBlue);
                            PartialList.Add(viewI);

                            break;
                        }
                        else
                        {
                            PartialList.Add(vi);
                            i++;
                        }

                    }
                    ItemListView.DataContext = PartialList;
                }
                else 
                {
                    ItemListView.DataContext = null;
                    ItemListView.DataContext = storeData.Collection;
                }
                showItemFullPath.DataContext = getItemFullPath(showItem);
                showItemSize.DataContext = sizesToString(showItem.getSize());
                
            }
            else //说明处于拖拽状态
            {
                // Lists the dragged item's children; its path and size are set explicitly below
                // because showItemInListview skips them while DragFlag is set.
                showItemInListview(DragItem);
                if (10 <= storeData.Collection.Count())
                {
                    int i = 0;
                    foreach (viewItem vi in storeData.Collection)
                    {
                        if (10 == i)
                        {
                            viewItem viewI = new viewItem();
                            viewI.Name = "more folders or files";
                            viewI.SetImage(Colors.LightBlue);
                            PartialList.Add(viewI);

                            break;
                        }
                        else
                        {
                            PartialList.Add(vi);
                            i++;
                        }

                    }
                    ItemListView.DataContext = PartialList;
                }
                else
                {
                    ItemListView.DataContext = null;
                    ItemListView.DataContext = storeData.Collection;
                }
                showItemFullPath.DataContext = getItemFullPath(DragItem);
                showItemSize.DataContext = sizesToString(DragItem.getSize());
            }
        }
        /// <summary>
        /// 鼠标移出事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lostFocus_MyPath(object sender, MouseEventArgs e)
        {
            if (this.Cursor == Cursors.Hand)
            {
                this.Cursor = Cursors.Arrow;
            }
            // Stopping the storyboard from the last hover removes its animated opacity, so the
            // Path shows its own opacity again.
            StoryBoard.Stop();//动画停止
            // The centre size label hides itself on hover and is made visible again here when the
            // pointer leaves any sector.
            if (Visibility.Collapsed == textBlockToSize.Visibility)
            {
                textBlockToSize.Visibility = System.Windows.Visibility.Visible;
            }



            //图形鼠标移出如果不是拖拽,则显示各自路径
            if (!DragFlag)
            {
                // Outside a drag, the list and labels return from the hover preview to the centre
                // item.
                showItemInListview(MainItem);
                ItemListView.DataContext = null;
                if (10 <= storeData.Collection.Count())
                {
                    int i = 0;
                    foreach (viewItem vi in storeData.Collection)
                    {
                        if (10 == i)
                        {
                            viewItem viewI = new viewItem();
                            viewI.Name = "more folders or files";
                            viewI.SetImage(Colors.LightBlue);
                            PartialList.Add(viewI);
                            
                            break;
                        }
                        else
                        {
                            PartialList.Add(vi);
                            i++;
                        }
                        
                    }
                    ItemListView.DataContext = PartialList;
                }
                else
                {
                    ItemListView.DataContext = null;
                    ItemListView.DataContext = storeData.Collection;
                }

                showItemFullPath.DataContext = null;
                showItemSize.DataContext = null;
                showItemFullPath.DataContext = getItemFullPath(MainItem);
                showItemSize.DataContext = sizesToString(MainItem.getSize());
            }
        }
        /// <summary>
        ///得到Item项目的全路径
        /// </summary>
        public string getItemFullPath(Item item)
        {
            // Starts from the item's own RePath and prepends each ancestor's RePath up to
            // RootItem: D:\Work, \src and \a.cs give D:\Work\src\a.cs. For RootItem itself the
            // loop does not run and its full path is returned.
            String path = item.getRePath();
            Item temp = item;
            // When DragItem is RootItem the walk is skipped and only the item's own RePath is
            // returned.
            if (DragItem == RootItem)
            {
                ;
            }
            else
            {
                while (temp != RootItem)
                {
                    temp = temp.getparent();
                    path = temp.getRePath() + path;
                }
            }
           
            return path;

        }
        /// <summary>
        /// 文件容量单位转换
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        public string sizesToString(double size)
        {
            String str;
            // Strict greater-than tests choose the unit, so exactly 1024 bytes prints as 1024B
            // while 1025 bytes prints as 1.0K; values above 1024³ bytes use G.
            if (size > 1024)
            {
                if (size > 1024 * 1024)
                {
                    if (size > 1024 * 1024 * 1024)
                    {
                        size = size / 1024 / 1024 / 1024;
                        str = size.ToString();
                        if (size.ToString().Contains("."))
                        {
                            // The fraction is cut to one digit after the separator without
                            // rounding: 1600 bytes is 1.5625 K and prints as 1.5K.
                            int index = str.IndexOf(".");
                            str = str.Substring(0, index + 2);
                        }
                        str += "G";
                    }
                    else
                    {
                        size = size / 1024 / 1024;
                        str = size.ToString();
                        if (size.ToString().Contains("."))
                        {
                            int index = str.IndexOf(".");
                            str = str.Substring(0, index + 2);
                        }
                        str += "M";
                    }

                }
                else
                {
                    size = size / 1024;
                    str = size.ToString();
                    if (size.ToString().Contains("."))
                    {
                        int index = str.IndexOf(".");
                        str = str.Substring(0, index + 2);
                    }
                    str += "K";
                }

            }

            else
            {
                // Whole byte counts have no separator and print unchanged, e.g. 500B.
                str = size.ToString();
                if (size.ToString().Contains("."))
                {
                    int index = str.IndexOf(".");
                    str = str.Substring(0, index + 2);
                }
                str += "B";
            }

            return str;
        }
        /// <summary>
        /// 向文件树递增大小
        /// </summary>
        /// <param name="item"></param>
        public void addItemToTree(Item item)
        {
            // Puts a previously removed item back under its parent and adds its size to every
            // ancestor: 300 bytes returned to a 1000-byte folder under a 5000-byte root makes them
            // 1300 and 5300. The item's own size is unchanged.
            Item newValue = item;
            double addSize = newValue.getSize();
            // The Contains check makes a second call for an item already present do nothing, so
            // its size is not added to the ancestors twice.
            if (false == item.getparent().getChildren().Contains(item))
            {
                // DragPosIndex from MyPath_MouseMove restores the original position once and is
                // then reset, so later insertions append.
                if (DragPosIndex >= 0)
                {
                    item.getparent().getChildren().Insert(DragPosIndex, item);
                    DragPosIndex = -1;
                }
                else
                {
                    item.getparent().AddChildren(item);
                }

                while (newValue != RootItem)
                {
                    newValue.getparent().setSize(newValue.getparent().getSize() + addSize);
                    newValue = newValue.getparent();
                }
            }
        }
        /// <summary>
        /// 从文件树删除项目
        /// </summary>
        /// <param name="item"></param>
        public void deleteItemFromTree(Item item)
        {
            // Detaches the item from its parent and subtracts its size from every ancestor up to
            // RootItem; the item's own size and children are not touched here, which lets
            // addItemToTree restore it later.
            Item deleteValue = item;
            double deleteSize = deleteValue.getSize();
            deleteValue.getparent().removeChildren(deleteValue);

            if (deleteValue == RootItem)
            {
                MainItem.setSize(RootItem.getSize() - deleteSize);
            }
            else
            {
                while (deleteValue != RootItem)
                {
                    deleteValue.getparent().setSize(deleteValue.getparent().getSize() - deleteSize);
                    deleteValue = deleteValue.getparent();
                }
            }

        }
        /// <summary>
        /// 创建可点击的返回上级路径
        /// </summary>
        /// <param name="size"></param>
        public void createTextBlock(double size)
        {
            // Removing and re-adding the single label puts it last in myCanvas.Children, so it
            // renders above the shapes drawn before it.
            if (myCanvas.Children.Contains(textBlockToSize))
            {
                myCanvas.Children.Remove(textBlockToSize);
            }
            textBlockToSize.Width = 60;
            textBlockToSize.Height = 50;
            textBlockToSize.FontSize = 15;
            SolidColorBrush scBrush = new SolidColorBrush(Colors.White);
            textBlockToSize.Foreground = scBrush;
            textBlockToSize.HorizontalAlignment = HorizontalAlignment.Left;
            String str = sizesToString(size);
            // Strings of six or more characters, such as 123.4M, get a left margin of -30 instead
            // of -20.
            if (6 <= str.Length)//文字太长搞小一点
            {
                textBlockToSize.Margin = new Thickness(-30, -10, 0, 0);
            }
            else
            {
                textBlockToSize.Margin = new Thickness(-20, -10, 0, 0);
            }
            // Removed first, so each redraw leaves the label with one handler per event.
            textBlockToSize.MouseEnter -= new MouseEventHandler(gotFocus_TextBlock);
            textBlockToSize.MouseLeave -= new MouseEventHandler(lostFocus_TextBlock);
            textBlockToSize.MouseDown -= new MouseButtonEventHandler(press_TextBlock);
            textBlockToSize.MouseEnter += new MouseEventHandler(gotFocus_TextBlock);
            textBlockToSize.MouseLeave += new MouseEventHandler(lostFocus_TextBlock);
            textBlockToSize.MouseDown += new MouseButtonEventHandler(press_TextBlock);
            textBlockToSize.Text = str;
            // Added after the handler reset above, so the label is on the canvas once with one
            // handler per event.
            myCanvas.Children.Add(textBlockToSize);
            if (Visibility.Collapsed == textBlockToSize.Visibility)
            {
                textBlockToSize.Visibility = System.Windows.Visibility.Visible;
            }

        }
        /// <summary>
        /// 点击显示项目资料
        /// </summary>
        /// <param name="item"></param>
        public void showItemInListview(Item item)
        {
            // Refills items with the given item at index 0 followed by its children, and
            // storeData.Collection with one row per child; PartialList is emptied so callers can
            // rebuild the ten-row view.
            if (item != null)
            {
                if (null != items)
                {
                    items.Clear();
                }

                items.Add(item);
                storeData.Collection.clear();
                PartialList.Clear();
                //显示文件路径
                if (!item.getIsDir())
                {
                    // For a file only items[0] is filled; its path and size are shown unless a
                    // drag is in progress.
                    if (!DragFlag)
                    {
                        showItemFullPath.DataContext = getItemFullPath(item);
                        showItemSize.DataContext = sizesToString(item.getSize());
                    }
                }
                else
                {
                    //显示listview
                    if (0 != item.getChildren().Count)
                    {
                        // Children lists longer than 200 go through quickSort over the whole range
                        // and shorter ones through sortSizeOfChildren; the resulting order is the
                        // order of both rows and items.
                        if (item.getChildren().Count > 200)
                        {
                            item.quickSort(0, item.getChildren().Count - 1);
                        }
                        else
                        {
                           item.sortSizeOfChildren();
                        }
                        List<Item> listItem = item.getChildren();
                        foreach (Item temp in listItem)
                        {
                            double size = temp.getSize();
                            String sizeString = sizesToString(size);
                            String str = temp.getRePath();
                            int index = str.LastIndexOf("\\");
                            int length = temp.getRePath().Length;
                            str = temp.getRePath().Substring(index + 1, length - index - 1);
                            viewItem viewItem = new viewItem();
                            viewItem.Name = str;
                            viewItem.Size = sizeString;
                            viewItem.SetImage(temp.getItemColor());
                            storeData.Collection.Add(viewItem);
                            items.Add(temp);
                        }
                    }
                    

                }
            }


        }
        /// <summary>
        /// 选择文件或文件夹
        /// </summary>
        public void selectFolderOrFile(Item item)
        {
            // Central redraw of the canvas, centre disc, size label, rings and list for item.
            // DragItem and StopDragFlag decide whether the dragged item is removed from the tree,
            // put back, or left alone before the rings are drawn.
            if (0 != FolderAndFileToShape.Count)
            {
                FolderAndFileToShape.Clear();
            }
            // DragPath is re-registered only when both it and DragItem are set.
            if ((DragPath != null) && (DragItem != null))
            {
                FolderAndFileToShape.Add(DragPath, DragItem);
            }
            // During a drag the canvas is kept so the dragged Path stays visible; otherwise every
            // old shape is removed.
            if (DragItem == null)
            {
                myCanvas.Children.Clear();
            }
            if (0 != items.Count)
            {
                items.Clear();
            }
            showFolderFullName.DataContext = null;
            // Binds the tooltip to the path text shown at this moment; that text is updated for
            // item later in this method.
            showFolderFullName.DataContext = showItemFullPath.Text;
            double innerRadius = 0;
            double radius = 40;//draw firstradius now
            // The centre disc for item is drawn before the rings so that drawEllipse can give it
            // the centre-disc handlers when item is MainItem.
            drawEllipse(innerRadius, radius, Colors.Black, item);
            double size = item.getSize();
            createTextBlock(size);
            // MainItem is reset to the full circle so drawAllOfRootFolder divides 360 degrees
            // among its children, whatever angles it had as a sector one level up.
            MainItem.setAngleStart(0);
            MainItem.setAngleEnd(360);

            if (DragItem == null)
            {
                // A drag released outside the delete area: the item is re-added to the tree before
                // the rings are drawn, and the flag is cleared for the next drag.
                if (StopDragFlag)
                {
                    if (AddDragItem != null)
                    {
                        addItemToTree(AddDragItem);
                        
                        drawAllOfRootFolder(0, MainItem);
                        double temp = MainItem.getSize();
                        createTextBlock(temp);
                        
                    }
                    StopDragFlag = false;
                }
                else
                {
                    // Ordinary navigation discards any leftover AddDragItem before drawing.
                    if (AddDragItem != null)
                    {
                        AddDragItem = null;
                    }
                    drawAllOfRootFolder(0, MainItem);
                    double temp = MainItem.getSize();
                    createTextBlock(temp);
                }

            }
            else
            {
                if (AddDragItem != null)
                {
                    AddDragItem = null;
                }
                // A drag in progress: the item is taken out of the tree first, so the rings and
                // centre size no longer include it.
                deleteItemFromTree(DragItem);
                drawAllOfRootFolder(0, MainItem);
                double temp = MainItem.getSize();
                createTextBlock(temp);
            }
            // List and labels are refreshed only outside a sector drag; during one, the hover
            // handlers show the dragged item instead.
            if (!DragFlag)
            {
                showItemInListview(item);
                if (10 <= storeData.Collection.Count())
                {
                    int i = 0;
                    foreach (viewItem vi in storeData.Collection)
                    {
                        if (10 == i)
                        {
                            viewItem viewI = new viewItem();
                            viewI.Name = "more folders or files";
                            viewI.SetImage(Colors.LightBlue);
                            PartialList.Add(viewI);

                            break;
                        }
                        else
                        {
                            PartialList.Add(vi);
                            i++;
                        }
                    }
                    ItemListView.DataContext = PartialList;
                }
                else
                {
                    ItemListView.DataContext = null;
                    ItemListView.DataContext = storeData.Collection;
                }
                

                showItemFullPath.DataContext = getItemFullPath(item);
                showItemSize.DataContext = sizesToString(item.getSize());
            }

        }
#region DragDelete Event
        /// <summary>
        /// 显示或隐藏点击按键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DragDelete_MouseDown(object sender, MouseButtonEventArgs e)
        {
            
                // Clicking the delete area toggles the queue list between shown and hidden.
                if (showDeleteList.Visibility == System.Windows.Visibility.Collapsed)
                {
                    showDeleteList.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    showDeleteList.Visibility = System.Windows.Visibility.Collapsed;
                }
          
        }
        /// <summary>
        /// 选择或改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void showDeleteList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
            // Selecting a queued row returns that item to the tree and drops it from both queue
            // lists.
            viewItem obj = showDeleteList.SelectedItem as viewItem;

            // Removing the selected row raises this event again with no selection, which this null
            // check ignores.
            if (obj != null)
            {
                //从删除容器中移出指定项目
                int count = 0;
                double doubleSize = 0;
                int i = 0;
                // count ends as the row's index in DeleteItemList, which is also the item's index
                // in DragItemsList.
                foreach (viewItem vi in DeleteItemList)
                {

                    if (vi == obj)
                    {
                        break;
                    }
                    count++;
                }
                DeleteItemList.Remove(obj);
                // One pass re-adds the item at that index to the tree and sums the sizes of all
                // the others for the new total: queued sizes 100, 200 and 300 with the second row
                // selected return the 200-byte item and report 400 bytes.
                foreach (Item it in DragItemsList)
                {
                    if (i != count)
                    {
                        doubleSize += it.getSize();
                        i++;
                    }
                    else
                    {
                        addItemToTree(it);
                        i++;
                        
                    }
                }
                // Removed only after the loop, since changing an ObservableCollection during its
                // foreach throws.
                DragItemsList.RemoveAt(count);
                if (1 < DragItemsList.Count)
                {
                    showFilesName.FontSize = 10;
                    showFilesName.Text = DragItemsList.Count + " files or folders will delete and sum of sizes is " + sizesToString(doubleSize);
                }
                else
                {
                    showFilesName.FontSize = 10;
                    showFilesName.Text = DragItemsList.Count + " file or folder will delete and sum of sizes is " + sizesToString(doubleSize);
                }
                // Redraws the current centre so the restored item reappears in the rings and the
                // list.
                selectFolderOrFile(MainItem);
            }
            
        }
        /// <summary>
        /// 确定清理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Deletion needs activation: the stored user name and password are checked with
            // Register.IsValid before any file is touched.
            RegistryKey CurrentUser = Registry.CurrentUser;

            string regKeyValue = CurrentUser.OpenSubKey(
                  "SOFTWARE\\ColorfulDiskKey", false).GetValue("ActiveKey").ToString();
            string myUserName = Config.UserName;
            string myPwd = Config.getUserPwd();

            if (myPwd != null && Register.IsValid(myUserName, myPwd, "ACTIVATION_SECRET_PLACEHOLDER"))
            {
                if (DeleteItemList.Count != 0)
                {
                    if (MessageBox.Show("Are you confirm to delete?", "warn", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                    {
                        if (DragItemsList.Count != 0)
                        {
                            // The ellipse is hidden and the animation's DataContext points at a
                            // GIF under the application's base directory while the delete loop
                            // runs.
                            ellipse.Visibility = System.Windows.Visibility.Collapsed;
                            myanimation.DataContext = null;
                            String op = AppDomain.CurrentDomain.BaseDirectory;
                            op += "Assets\\ellipseAnimation.gif";
                            myanimation.DataContext = op;
                            // Collects items whose deletion threw, so they remain queued while the
                            // rest are removed.
                            List<Item> failedItems = new List<Item>();
                            foreach (Item it in DragItemsList)
                            {

                                String fullName = getItemFullPath(it);
                                try
                                {
                                    if (it.getIsDir())
                                    {
                                        // Exists checks skip items that are already gone, and the
                                        // recursive delete removes a folder with its contents.
                                        // An item refused with UnauthorizedAccessException or
                                        // IOException does not stop the rest and stays queued.
                                        if (Directory.Exists(fullName))
                                        {
                                            Directory.Delete(fullName, true);
                                        }
                                    }
                                    else
                                    {

                                        if (File.Exists(fullName))
                                        {
                                            File.Delete(fullName);
                                        }
                                    }
                                }
                                catch (System.UnauthorizedAccessException)
                                {
                                    failedItems.Add(it);
                                }
                                catch (IOException)
                                {
                                    failedItems.Add(it);
                                }

                            }

                            //清空删除容器
                            int length = DragItemsList.Count - failedItems.Count;
                            // Walks from the end so removing index n leaves earlier indices
                            // unchanged, and removes each success from both lists at the same
                            // index: with four queued and index 1 failing, indices 3, 2 and 0 go
                            // and one entry stays. Queued items left the in-memory tree when they
                            // were queued, so nothing is redrawn.
                            for (int n = DragItemsList.Count - 1; n >= 0; n--)
                            {
                                if (!failedItems.Contains(DragItemsList[n]))
                                {
                                    DragItemsList.RemoveAt(n);
                                    DeleteItemList.RemoveAt(n);
                                }
                            }
                            showDeleteList.DataContext = DeleteItemList;
                            // length is the number of successes: queued entries minus failures.
                            if (1 == length)
                            {
                                showFilesName.Text = "Delete complete,You had deleted " + length + "file or folder";
                            }
                            else
                            {
                                showFilesName.Text = "Delete complete, You had deleted " + length + " files or folders";
                            }
                            ellipse.Visibility = System.Windows.Visibility.Visible;
                            if (0 != failedItems.Count)
                            {
                                MessageBox.Show(failedItems.Count + " files or folders could not be deleted and stay in the container", "Warn", MessageBoxButton.OK);
                            }
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Nothing in the container, Please click it before drag some files or folders to the container", "Warn", MessageBoxButton.OK);
                }
            }
            else
            { 
            //not vaild
                MessageBox.Show("Sorry, you don't have permission to delete files.Please activate our product", "Warn", MessageBoxButton.OK);
            }
        }
#endregion
#region ListView事件
        /// <summary>
        /// PreviewMouseLeftButton down
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ItemListView_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // GetPosition(null) measures from the window, the same reference PreviewMouseMove
            // uses.
            m_DragStartPoint = e.GetPosition(null);
        }
        /// <summary>
        /// PreviewMouseLeftButton move
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ItemListView_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            ListView _listView = sender as ListView;

            // A drag can start only from a selected row.
            if (_listView.SelectedItem == null)
                return;

            if (e.LeftButton == MouseButtonState.Pressed && !m_IsDraging)
            {
                Point position = e.GetPosition(null);
                // A drag starts once the pointer moves farther than the system minimum drag
                // distance on either axis with the left button held.
                if (Math.Abs(position.X - m_DragStartPoint.X) >
                    SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(position.Y - m_DragStartPoint.Y) >
                    SystemParameters.MinimumVerticalDragDistance)
                {
                    m_IsDraging = true;
                    DataObject data = new DataObject(typeof(System.Collections.IList),
                                        _listView.SelectedItem);
                    // DoDragDrop runs until the drop ends, carrying the selected viewItem under
                    // the IList type; DragDelete_PreviewDrop reads the selection from ItemListView
                    // rather than from this data.
                    DragDrop.DoDragDrop(_listView, data, DragDropEffects.Copy);
                }
            }
        }
        /// <summary>
        /// 拉入删除容器内的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DragDelete_PreviewDrop(object sender, DragEventArgs e)
        {
            showFilesName.Text = "OK!";
            // IsInDesFlag and the cleared m_IsDraging record that the list drag ended in a drop.
            IsInDesFlag = true;
            m_IsDraging = false;

            viewItem obj=ItemListView.SelectedItem as viewItem;
            String name = obj.Name;

            
            // Rows show a bare name, so the matching Item is found by comparing each entry's
            // RePath with a backslash plus that name; when several match, DragItem ends as the
            // last one.
            foreach (Item item in items)
            {
                if (item.getRePath() == "\\"+name)
                {
                    DragItem = item;
                    
                    if (!DragItemsList.Contains(DragItem))
                    {
                        DragItemsList.Add(DragItem);
                    }
                }

            }
           
            if (!DeleteItemList.Contains(obj))
            {
                DeleteItemList.Add(obj);
            }

            showDeleteList.DataContext = DeleteItemList;
            //引用，过引用后，必须设置null
            DragPath = null;
            DragFlag = false;
            double size = 0;
            foreach (Item temp in DragItemsList)
            {
                size += temp.getSize();

            }
            if (1 < DragItemsList.Count)
            {
                showFilesName.FontSize = 10;
                showFilesName.Text = DragItemsList.Count + " files or folders will delete and sum of sizes is " + sizesToString(size);
            }
            else
            {
                showFilesName.FontSize = 10;
                showFilesName.Text = DragItemsList.Count + " file or folder will delete and sum of sizes is " + sizesToString(size);
            }
            //文件树删除处理
            myCanvas.Children.Clear();
            // With DragItem set, selectFolderOrFile takes the item out of the tree and draws the
            // rings without it on the cleared canvas; resetting DragItem afterwards makes later
            // redraws treat the item as gone.
            selectFolderOrFile(MainItem);
            DragItem = null;
        }

        /// <summary>
        /// 释放左键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ItemListView_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A release with no drop ends any list drag, so the release is then handled as a
            // click.
            if (IsInDesFlag == false)
            {
                if (m_IsDraging == true)
                {
                    m_IsDraging = false;
                }
                
            }
            // A click opens a folder or shows a file's details by matching the row's name against
            // each entry of items without its leading backslash.
            if (!m_IsDraging)
            {
                ObservableCollection<Item> temp = new ObservableCollection<Item>(items);
                viewItem obj = ItemListView.SelectedItem as viewItem;
                if (null != obj)
                {
                    String name = obj.Name;
                    String size = obj.Size;
                    // A row whose Size is empty rebinds the list to the full collection instead of
                    // opening anything.
                    if ("" == size)
                    {
                        ItemListView.DataContext = null;
                        ItemListView.DataContext = storeData.Collection;
                    }
                    else
                    {
                        String nameStr;
                        int i = 0;
                        foreach (Item it in temp)
                        {
                            nameStr = it.getRePath().Substring(1, it.getRePath().Length - 1);
                            if (name == nameStr)
                            {
                                // A match at index 0 is the shown item itself, listed first in
                                // items, and is skipped; i is the position in items, not a count
                                // of matches.
                                if (0 == i)
                                {
                                    //first time pass
                                    i++;
                                    continue;
                                }
                                if (!it.getIsDir())
                                {
                                    if (!DragFlag)
                                    {
                                        showItemFullPath.DataContext = getItemFullPath(it);
                                        showItemSize.DataContext = sizesToString(it.getSize());
                                        showFolderFullName.DataContext = null;
                                        showFolderFullName.DataContext = showItemFullPath.Text;
                                    }
                                }
                                else
                                {
                                    // A folder row becomes the new centre and is drawn through
                                    // selectFolderOrFile.
                                    MainItem = it;
                                    selectFolderOrFile(it);
                                }
                                break;
                            }
                            i++;
                        }
                    }
                }
            }
            else
            {
                // After a drop the flag is cleared so the next drag starts from a clean state.
                if (IsInDesFlag)
                {
                    IsInDesFlag = false;
                }
                
                //listview 不受影响，图形也是
            }
        }

       /// <summary>
       /// TestBlock事件隐藏与显示
       /// </summary>
       /// <param name="sender"></param>
       /// <param name="e"></param>
        private void gotFocus_TextBlock(object sender, MouseEventArgs e)
        {
            // Entering and leaving the centre label both hide it; lostFocus_MyPath and
            // createTextBlock make it visible again.
            TextBlock thisTextBlock= sender as TextBlock;
            thisTextBlock.Visibility = System.Windows.Visibility.Collapsed;
        }
        private void lostFocus_TextBlock(object sender, MouseEventArgs e)
        {
            TextBlock thisTextBlock = sender as TextBlock;
            thisTextBlock.Visibility = System.Windows.Visibility.Collapsed;
        }
        /// <summary>
        /// A press on the label hides it too, if it is still visible.
        /// </summary>
        private void press_TextBlock(object sender, MouseButtonEventArgs e)
        {
            if (Visibility.Visible == textBlockToSize.Visibility)
            {
                textBlockToSize.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        /// <summary>
        /// 双击打开文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ItemListView_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click on a file row passes its full path to Process.Start; a folder row
            // stops at the first match without action, and a row with an empty Size rebinds the
            // full list.
            ObservableCollection<Item> temp = new ObservableCollection<Item>(items);
            viewItem obj =ItemListView.SelectedItem as viewItem;
            
            if (null != obj)
            {
                String name = obj.Name;
                String size = obj.Size;
                if ("" == size)
                {
                    ItemListView.DataContext = null;
                    ItemListView.DataContext = storeData.Collection;
                }
                else
                {
                    String nameStr;
                    
                    // Unlike the single-click handler this loop does not skip index 0, so the
                    // first entry whose name matches is used.
                    foreach (Item it in temp)
                    {
                        nameStr = it.getRePath().Substring(1, it.getRePath().Length - 1);
                        if (name == nameStr)
                        {
                            if (!it.getIsDir())
                            {
                                if (!DragFlag)
                                {
                                   System.Diagnostics.Process.Start(getItemFullPath(it));
                                   showItemFullPath.DataContext = getItemFullPath(it);
                                   showItemSize.DataContext = sizesToString(it.getSize());
                                }


                            }
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 用于拖拽清理的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ItemListView_MouseLeave(Object sender, MouseEventArgs e)
        {
            // Leaving the list ends the list-drag state, so the next press over the list starts
            // fresh.
            if (m_IsDraging)
            {
                m_IsDraging = false;
            }
        }

#endregion
    }
}
