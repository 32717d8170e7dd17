using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;

namespace DrawToolLib
{
    /// <summary>
    /// 图层列表
    /// The objects of a label. Index 0 is the top object: Add inserts there, hit tests take the
    /// first hit, and Draw paints from the last to the first. Serializable for the clipboard.
    /// </summary>
    [Serializable]
    public class GraphicsList : ISerializable
    {
        private const string entryCount = "Count";
        private const string entryType = "ObjectType";
        private const string entryGraphicsList = "GraphicsList";
        private const string entryDrawObject = "DrawObject";
        private const string entryTypeAttribute = "Type";

        private List<DrawObject> graphicsList;

        [NonSerialized]
        private List<DocumentDirtyObserver> observers = new List<DocumentDirtyObserver>();

        private bool dirty;

        public GraphicsList()
        {
            graphicsList = new List<DrawObject>();
        }

        /// <summary>Recreates each object by its type name, then lets it read its own values.</summary>
        protected GraphicsList(SerializationInfo info, StreamingContext context)
        {
            graphicsList = new List<DrawObject>();
            int n = info.GetInt32(entryCount);
            for (int i = 0; i < n; i++)
            {
                string typeName = info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryType, i));
                DrawObject drawObject = CreateObject(typeName);
                drawObject.LoadFromStream(info, i);
                graphicsList.Add(drawObject);
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(entryCount, graphicsList.Count);
            for (int i = 0; i < graphicsList.Count; i++)
            {
                info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryType, i), graphicsList[i].GetType().FullName);
                graphicsList[i].SaveToStream(info, i);
            }
        }

        private static DrawObject CreateObject(string typeName)
        {
            Type type = typeof(DrawObject).Assembly.GetType(typeName, true);
            return (DrawObject)Activator.CreateInstance(type, true);
        }

        #region 列表
        public int Count
        {
            get { return graphicsList.Count; }
        }

        /// <summary>The object at index; null where there is none (the property window asks for
        /// object 0 of an empty label).</summary>
        public DrawObject this[int index]
        {
            get { return index >= 0 && index < graphicsList.Count ? graphicsList[index] : null; }
        }

        /// <summary>Puts the object on top.</summary>
        public void Add(DrawObject obj)
        {
            graphicsList.Insert(0, obj);
            Dirty = true;
        }

        public void RemoveAt(int index)
        {
            graphicsList.RemoveAt(index);
            Dirty = true;
        }

        /// <summary>Removes the object added last, the top one.</summary>
        public void DeleteLastAddedObject()
        {
            if (graphicsList.Count > 0)
                RemoveAt(0);
        }

        /// <summary>Puts obj at index, in place of the object there (undo and redo use it).</summary>
        public void Replace(int index, DrawObject obj)
        {
            graphicsList[index] = obj;
        }

        public void Insert(int index, DrawObject obj)
        {
            graphicsList.Insert(Math.Min(index, graphicsList.Count), obj);
            Dirty = true;
        }

        public bool Remove(DrawObject obj)
        {
            bool removed = graphicsList.Remove(obj);
            if (removed)
                Dirty = true;
            return removed;
        }

        public List<DrawObject> ToList()
        {
            return new List<DrawObject>(graphicsList);
        }

        /// <summary>The objects, for loading a preview's data.</summary>
        public static implicit operator List<GraphicsMar>(GraphicsList list)
        {
            return list == null ? null : list.graphicsList.Cast<GraphicsMar>().ToList();
        }

        /// <summary>Puts the objects on top, in their order, as the only selection.</summary>
        public bool AddList(List<DrawObject> list)
        {
            if (list == null || list.Count == 0)
                return false;
            UnselectAll();
            for (int i = list.Count - 1; i >= 0; i--)
            {
                list[i].Selected = true;
                graphicsList.Insert(0, list[i]);
            }
            list[0].SetFirstSelected(true);
            Dirty = true;
            return true;
        }

        /// <summary>The extent of all objects from the page origin.</summary>
        public Size GetSize()
        {
            int w = 0, h = 0;
            foreach (DrawObject o in graphicsList)
            {
                Rectangle r = o.GetBoundingBox();
                w = Math.Max(w, r.Right);
                h = Math.Max(h, r.Bottom);
            }
            return new Size(w, h);
        }
        #endregion

        #region 选择
        public IEnumerable<DrawObject> Selection
        {
            get { return graphicsList.Where(o => o.Selected); }
        }

        /// <summary>The selected objects as a list of their own (what copy puts on the clipboard).</summary>
        public GraphicsList SelectionList
        {
            get
            {
                GraphicsList list = new GraphicsList();
                list.graphicsList.AddRange(Selection);
                return list;
            }
        }

        public int SelectionCount
        {
            get { return Selection.Count(); }
        }

        /// <summary>The object selected first (the align reference), else any selected one.</summary>
        public DrawObject GetFirstSelected()
        {
            return Selection.FirstOrDefault(o => o.FirstSelected) ?? Selection.FirstOrDefault();
        }

        public void SelectAll()
        {
            foreach (DrawObject o in graphicsList)
                o.Selected = true;
        }

        public void UnselectAll()
        {
            foreach (DrawObject o in graphicsList)
                o.Selected = false;
        }

        public bool DeleteSelection()
        {
            int n = graphicsList.RemoveAll(o => o.Selected);
            if (n > 0)
                Dirty = true;
            return n > 0;
        }

        public bool MoveSelectionToFront()
        {
            List<DrawObject> selection = Selection.ToList();
            if (selection.Count == 0)
                return false;
            graphicsList.RemoveAll(o => o.Selected);
            graphicsList.InsertRange(0, selection);
            Dirty = true;
            return true;
        }

        public bool MoveSelectionToBack()
        {
            List<DrawObject> selection = Selection.ToList();
            if (selection.Count == 0)
                return false;
            graphicsList.RemoveAll(o => o.Selected);
            graphicsList.AddRange(selection);
            Dirty = true;
            return true;
        }

        /// <summary>Moves each selected object one place forward (direction &gt; 0) or back.</summary>
        public void MoveSelection(int direction)
        {
            if (direction > 0)
            {
                for (int i = 1; i < graphicsList.Count; i++)
                {
                    if (graphicsList[i].Selected && !graphicsList[i - 1].Selected)
                        Swap(i, i - 1);
                }
            }
            else
            {
                for (int i = graphicsList.Count - 2; i >= 0; i--)
                {
                    if (graphicsList[i].Selected && !graphicsList[i + 1].Selected)
                        Swap(i, i + 1);
                }
            }
            Dirty = true;
        }

        private void Swap(int a, int b)
        {
            DrawObject o = graphicsList[a];
            graphicsList[a] = graphicsList[b];
            graphicsList[b] = o;
        }

        /// <summary>Puts the object at sourceIndex before the one at destIndex (the explorer's drag and Up/Down).</summary>
        public void MoveObject(int sourceIndex, int destIndex)
        {
            if (sourceIndex < 0 || sourceIndex >= graphicsList.Count || destIndex < 0 || destIndex > graphicsList.Count)
                return;
            DrawObject o = graphicsList[sourceIndex];
            graphicsList.Insert(destIndex, o);
            graphicsList.RemoveAt(sourceIndex > destIndex ? sourceIndex + 1 : sourceIndex);
            Dirty = true;
        }

        /// <summary>Moves the selected, unlocked objects (the arrow keys).</summary>
        public void Move(int deltaX, int deltaY)
        {
            foreach (DrawObject o in Selection)
            {
                if (!o.Lock)
                    o.Move(deltaX, deltaY);
            }
            Dirty = true;
        }

        /// <summary>True when there is a selection and all of it is locked.</summary>
        public bool LockState()
        {
            return SelectionCount > 0 && Selection.All(o => o.Lock);
        }

        /// <summary>Locks the selection, or unlocks it when it is all locked.</summary>
        public bool Locking()
        {
            if (SelectionCount == 0)
                return false;
            bool value = !LockState();
            foreach (DrawObject o in Selection)
                o.Lock = value;
            Dirty = true;
            return true;
        }
        #endregion

        #region 属性
        public GraphicsProperties GetProperties()
        {
            GraphicsProperties properties = new GraphicsProperties();
            DrawObject first = GetFirstSelected();
            if (first != null)
            {
                properties.Color = first.Color;
                properties.PenWidth = first.PenWidth;
            }
            return properties;
        }

        /// <summary>
        /// Sets the property named key on every selected object that has it, then lets each
        /// changed object re-create its picture. True when a value really changed.
        /// </summary>
        public bool ApplyProperties(string key, object value)
        {
            bool changed = false;
            foreach (DrawObject o in Selection.ToList())
            {
                // The most derived property of that name (a class may hide one of its base).
                PropertyInfo property = null;
                for (Type t = o.GetType(); t != null && property == null; t = t.BaseType)
                    property = t.GetProperty(key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property == null || !property.CanWrite)
                    continue;
                Type type = property.PropertyType;
                object converted = value;
                if (value != null && !type.IsInstanceOfType(value))
                    converted = type.IsEnum ? Enum.Parse(type, value.ToString()) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                object current = property.CanRead ? property.GetValue(o, null) : null;
                if (Equals(current, converted) && !(converted is System.Collections.ICollection))
                    continue;
                property.SetValue(o, converted, null);
                o.ApplyProperties();
                // The object's own list, edited in place by a page, is redrawn; it holds no earlier
                // state to go back to.
                changed |= !ReferenceEquals(current, converted);
            }
            if (changed)
                Dirty = true;
            return changed;
        }

        public bool Dirty
        {
            get { return dirty; }
            set
            {
                dirty = value;
                foreach (DocumentDirtyObserver observer in observers)
                    observer.IsDirty(this);
            }
        }

        public void AddObserver(DocumentDirtyObserver observer)
        {
            if (observers == null)
                observers = new List<DocumentDirtyObserver>();
            if (!observers.Contains(observer))
                observers.Add(observer);
        }

        /// <summary>Keeps RFID markers the size of their icon on screen at the given zoom.</summary>
        public void RefreshRFIDControl(float zoom)
        {
            foreach (DrawRFID rfid in graphicsList.OfType<DrawRFID>())
            {
                Rectangle r = rfid.Rectangle;
                rfid.Rectangle = new Rectangle(r.X, r.Y, (int)(rfid.Imagen.Width / zoom), (int)(rfid.Imagen.Height / zoom));
            }
        }
        #endregion

        #region 绘制
        /// <summary>Draws the objects from the bottom one up, then the handles of the selection.</summary>
        public void Draw(Graphics g)
        {
            for (int i = graphicsList.Count - 1; i >= 0; i--)
                graphicsList[i].Draw(g, 0);
            for (int i = graphicsList.Count - 1; i >= 0; i--)
            {
                if (graphicsList[i].Selected)
                    graphicsList[i].DrawTracker(g);
            }
        }
        #endregion

        #region XML
        /// <summary>Writes a GraphicsList element with one DrawObject element an object, its type in the Type attribute.</summary>
        public void SaveToXML(XmlElement root, Size areaSize)
        {
            // The rectangles written below flag XmlDocumentHelper.Overflow when they leave the page.
            XmlDocumentHelper.Overflow = false;
            XmlDocumentHelper.boundary_right = areaSize.Width / 12m;
            XmlDocumentHelper.boundary_lower = areaSize.Height / 12m;
            XmlElement listNode = root.OwnerDocument.CreateElement(entryGraphicsList);
            foreach (DrawObject o in graphicsList)
            {
                XmlElement node = root.OwnerDocument.CreateElement(entryDrawObject);
                XmlDocumentHelper.AddAttribute(node, entryTypeAttribute, o.GetType().FullName);
                o.SaveToXML(node);
                listNode.AppendChild(node);
            }
            root.AppendChild(listNode);
        }

        /// <summary>Replaces the objects with those of the file, each recreated by its type.</summary>
        public void LoadFromXML(XmlElement root, DrawArea drawArea)
        {
            graphicsList.Clear();
            XmlNode listNode = root.SelectSingleNode(entryGraphicsList);
            if (listNode != null)
            {
                foreach (XmlNode node in listNode.SelectNodes(entryDrawObject))
                {
                    DrawObject o = CreateObject(XmlDocumentHelper.ReadXmlAttribute(node, entryTypeAttribute));
                    o.LoadFromXML(node, drawArea);
                    graphicsList.Add(o);
                }
            }
            Dirty = false;
        }
        #endregion
    }
}
