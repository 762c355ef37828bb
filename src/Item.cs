/*
 * Holds one node of a tree of files and directories. Each Item keeps its parent, a list of child
 * Items, a size, a directory flag, a color, a start and end angle and a layer count, all set and
 * read through paired set and get methods. Children are added one at a time and can be put in
 * order, largest first, by either sortSizeOfChildren or the iterative quickSort; both rearrange
 * the shared children list in place. FreeItem walks the subtree: it disposes file children,
 * recurses into directory children, clears each list and finally disposes the node itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows.Controls;

namespace ColorfulDiskCleanDeskTop
{
    public class Item : IDisposable
    {
        /// <summary>
        /// getChildren returns this same list, so both sort methods and any caller work directly on
        /// this one instance.
        /// </summary>
        List<Item> children = new List<Item>();

        public bool isDrag=false;

        String rePath;

        double size;

        Item parent;

        bool isDir;

        int layersCount;

        double angleStart;

        double angleEnd;

        Color itemColor;

       

       

        /// <summary>
        /// Set once by Dispose(bool); any later call to Dispose sees it and does nothing more.
        /// </summary>
        private bool m_disposed = false;

        /// <summary>
        /// IDisposable接口的实现。
        /// </summary>

        public void Dispose()
        {
           
            Dispose(true);
            // Tells the garbage collector not to run the finalizer, since the object has already
            // been disposed explicitly.
            GC.SuppressFinalize(this);
         
        }

        /// <summary>
        /// 析构函数。
        /// </summary>

        ~Item()
        {

            // Called with false from the finalizer, so only the disposed flag is touched.
            Dispose(false);   
        }

        protected void Dispose(bool disposing)
        {

            if (!m_disposed)
            {
                if (disposing)
                {

                }

                m_disposed = true;
            }
        }

        public void setColor(byte red, byte green, byte blue)
        {
            // Alpha is fixed at 255, so the stored color is always fully opaque.
            this.itemColor = Color.FromArgb(255, red, green, blue);
        }


        public void setAngleStart(double angle)
        {
            this.angleStart = angle;
        }

        public void setAngleEnd(double angle)
        {
            this.angleEnd = angle;
        }

        public void setRePath(String path)
        {
            this.rePath = path;
        }

        public void setSize(double size)
        {
            this.size = size;
        }

        public void setParent(Item item)
        {
            this.parent = item;
        }

        public void AddChildren(Item item)
        {
            children.Add(item);
        }

        public void setIsDir(bool Isdir)
        {
            this.isDir = Isdir;
        }

        public void FreeItem()
        {

            if (getChildren().Count != 0)
            {
                foreach (Item k in getChildren())
                {
                    // A directory child frees its own subtree and then disposes itself; a file
                    // child is only disposed.
                    if (k.getIsDir())
                    {
                        k.FreeItem();
                    }
                    else
                    {
                        k.Dispose();
                    }
                }
                // The list is cleared only after the loop ends, because removing items from the
                // list being enumerated would throw.
                removeChildren();
            }
            this.Dispose();
        }

        /// <summary>
        /// Orders the children by size, largest first, in place. Each pair i&lt;j whose later
        /// element is larger is swapped, so after pass i, position i holds the largest of the
        /// remaining items. For example, sizes 3,5,4: at i=0 the 5 is swapped forward, giving
        /// 5,3,4; at i=1 the 3 and 4 are swapped, giving 5,4,3.
        /// </summary>
        public void sortSizeOfChildren()
        {
            int c = this.getChildren().Count();

            for (int i = 0; i < c; i++)
            {
                for (int j = i + 1; j < c; j++)
                {
                    if (this.getChildren()[j].getSize() > this.getChildren()[i].getSize())
                    {
                        // Swaps positions i and j using remove and insert pairs. Because i is
                        // below j, removing at j leaves index i unchanged.
                        Item t = this.getChildren()[j];
                        this.getChildren().RemoveAt(j);
                        this.getChildren().Insert(j, this.getChildren()[i]);
                        this.getChildren().RemoveAt(i);
                        this.getChildren().Insert(i, t);
                    }
                }
            }
        }

        /// <summary>
        /// Sorts the children between indexes left and right, inclusive, by size, largest first,
        /// without recursion. The size of the first element in the range is the pivot. The bounds
        /// of sub-ranges still to be sorted are kept on the stack as pairs.
        /// </summary>
        public void quickSort(int left,int right) 
        {
            Stack<int> stack = new Stack<int>();  
            int i, j;              
            double temp;          

            while (true) 
            {
                if (left < right)          
                {

                    i = left;                
                    j = right;               
                    temp = this.getChildren()[i].getSize();     
                    Item item = this.getChildren()[i];
                    if (i < j)            
                    {
                        while (i < j)    
                        {
                            while (this.getChildren()[j].getSize() < temp && i < j) 
                                j--;
                            if (i < j) 
                            {
                                // An Insert followed by RemoveAt at the next index overwrites
                                // position i with the element from j, leaving the list length
                                // unchanged.
                                this.getChildren().Insert(i, this.getChildren()[j]);
                                this.getChildren().RemoveAt(i + 1);
                                i++;
                            }
                            while (this.getChildren()[i].getSize() > temp && i < j) 
                                i++;
                            if (i < j) 
                            {
                                this.getChildren().Insert(j, this.getChildren()[i]);
                                this.getChildren().RemoveAt(j + 1);
                                j--;
                            }
                            // Writes the pivot item into the open slot at i. After the last pass
                            // it sits in its final place, with larger sizes before it and smaller
                            // ones after.
                            this.getChildren().Insert(i, item);
                            this.getChildren().RemoveAt(i + 1);
                            
                        }
                        if (left < i-1) 
                        {
                            // Left is pushed before right, so the pops below take right first and
                            // then left.
                            stack.Push(left); 
                            stack.Push(i - 1);  
                        }
                        if (i + 1 < right)  
                        {
                            stack.Push(i + 1);   
                            stack.Push(right);
                        }
                    } 
                    // Stops when no range is left. A call on an empty or one-element range exits
                    // at once through the else branch.
                    if (stack.Count == 0) 
                        break;            
                    right = stack.Pop();  
                    left = stack.Pop();
                } 
                 else 
                    break;
            }
        }

        public void setLayersCount(int count) 
        {
            this.layersCount = count;
        }

        public Color getItemColor()
        {
            return this.itemColor;
        }

        public List<Item> getChildren()
        {
            return this.children;
        }

        public double getAngleEnd()
        {
            return this.angleEnd;
        }

        public double getAngleStart()
        {
            return this.angleStart;
        }

        public Boolean getIsDir() { return this.isDir; }

        public String getRePath() { return this.rePath; }

        public double getSize() { return this.size; }

        public int getLayersCount() 
        {
            return this.layersCount;
        }

        public Item getparent()
        {
            return this.parent;
        }
        public void removeChildren()
        {
            this.children.Clear();
        }

        public void removeChildren(Item item)
        {
            this.children.Remove(item);
        }
    }
}
