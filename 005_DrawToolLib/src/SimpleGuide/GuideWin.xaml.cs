/*
 * Covers a Windows Forms form with a window of the same size and position, dims it except for a
 * rectangle around the current guide target, and places a FormTips bubble beside that target. The
 * GuideObject list and the current index are kept as fields. The constructor shows entry 0, and
 * each Next click from a bubble clears the canvas and shows the following entry. borGeometry
 * carries the clip shape from step to step, and isInitForm makes the window bounds get rescaled
 * only once.
 */
using DrawToolLib.NavigationPage;
using FormUserGuide;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace SimpleGuide
{
    /// <summary>
    /// GuideWin.xaml 的交互逻辑
    /// </summary>
    public partial class GuideWin : Window
    {

        List<GuideObject> list = null;
        PathGeometry borGeometry = new PathGeometry();

        int index = 0;

        bool isInitForm = false;
        /// <summary>
        /// guideObjects must hold at least one entry, because entry 0 is shown straight away.
        /// </summary>
        public GuideWin(List<GuideObject> guideObjects,System.Windows.Forms.Form forms)
        {
            this.InitializeComponent();

        

            this.Height = forms.Height;
            this.Width = forms.Width;

            int tempX = forms.Left;
            int tempY = forms.Top;

            //初始化form相对位置直帘theWindow的坐标
            while (forms.ParentForm != null)
            {
                // Walks up the ParentForm chain and adds each parent's offset, e.g. a child at
                // Left 50 inside a parent at Left 100 ends up at 150.
                tempX += forms.ParentForm.Left;
                tempY += forms.ParentForm.Top;
                forms = forms.ParentForm;
            }
            this.Left = tempX;
            this.Top = tempY;

            list = guideObjects;
            isInitForm = false;

            // With several entries the bubble shows the step buttons and a counter starting at
            // 1/Count; a single entry gets the plain bubble.
            if (list.Count > 1)
            {
                show(list[index],true,1,list.Count);
            }
            else
            {
                show(list[index],false);
            }
        }
        
        public GuideWin()
        {
        }
        private void show(GuideObject guideObject,bool isShow,int tipsNumber=1,int count=1)
        {

            System.Windows.Forms.Control control = guideObject.GuideControl;
            string guideContent = guideObject.GuideContent;
            string guideTitle = guideObject.GuideTitle;
            int showPosition = guideObject.GuidePosition;

            // The bubble shrinks with the scale, e.g. GuideScale 1.25 gives 350/1.25 = 280 by
            // 250/1.25 = 200.
            int width = (int)(350 / guideObject.GuideScale);
            int height = (int)(250 / guideObject.GuideScale);

            // Only the first entry shown divides the window bounds by its scale; without the flag,
            // each later step would shrink the window again.
            if (!isInitForm)
            {
                this.Top = (int)(this.Top / guideObject.GuideScale);
                this.Left = (int)(this.Left / guideObject.GuideScale);
                this.Width = (int)(this.Width / guideObject.GuideScale);
                this.Height = (int)(this.Height / guideObject.GuideScale);

                isInitForm = true;
            }



            System.Drawing.Size tempSize;
            System.Drawing.Point tempPoint;
            if (control == null)
            {
                // Without a control, the stored location and size are used as given, with no
                // division by the scale.
                tempSize = guideObject.GuideSize;
                tempPoint = guideObject.GuideLocation;
            }
            else
            {
                if (control is System.Windows.Forms.ToolStrip && guideObject.GuideButtonIndex != -1)
                {
                    System.Windows.Forms.ToolStrip toolStrip = (System.Windows.Forms.ToolStrip)control;//控件名称转为ToolStrip类型

                    tempPoint = control.FindForm().PointToClient(control.PointToScreen(new System.Drawing.Point(0, 0)));//获取子控件相对于form的相对位置
                    int tempPoint_x = tempPoint.X;
                    // Adds the widths of all items before the target, then 12, then divides by the
                    // scale; e.g. items 30 and 40 wide, target index 2, strip at x 0 and scale 1
                    // give x = 82.
                    for (int i = 0; i < guideObject.GuideButtonIndex; i++)
                    {
                        tempPoint_x += toolStrip.Items[i].Size.Width;
                    }
                    tempPoint_x += 12;
                    tempPoint_x = (int)(tempPoint_x / guideObject.GuideScale);
                    int tempPoint_y = (int)(tempPoint.Y / guideObject.GuideScale);
                    tempPoint = new System.Drawing.Point(tempPoint_x, tempPoint_y);

                    // The highlighted size is that of the single target item, not the whole strip.
                    int buttonWidth = (int)(toolStrip.Items[guideObject.GuideButtonIndex].Size.Width / guideObject.GuideScale);
                    int buttonHeight = (int)(toolStrip.Items[guideObject.GuideButtonIndex].Size.Height / guideObject.GuideScale);
                    tempSize = new System.Drawing.Size(buttonWidth, buttonHeight);
                }
                else
                {
                    tempPoint = control.FindForm().PointToClient(control.PointToScreen(new System.Drawing.Point(0, 0)));
                    int x = (int)(tempPoint.X / guideObject.GuideScale);
                    int y = (int)(tempPoint.Y / guideObject.GuideScale);
                    tempPoint = new System.Drawing.Point(x, y);

                    int tempwidth = (int)(control.Size.Width / guideObject.GuideScale);
                    int tempheight = (int)(control.Size.Height / guideObject.GuideScale);

                    tempSize = new System.Drawing.Size(tempwidth, tempheight);
                }

            }

            System.Windows.Media.RectangleGeometry RectangleGeometryBor = new System.Windows.Media.RectangleGeometry();
            RectangleGeometryBor.Rect = new Rect(0, 0, this.Width, this.Height);
            // The union with the full window rectangle refills any hole cut on an earlier step, so
            // after the exclusion below only the current target is left uncovered.
            borGeometry = System.Windows.Media.Geometry.Combine(borGeometry, RectangleGeometryBor, System.Windows.Media.GeometryCombineMode.Union, null);
            bor.Clip= borGeometry; 

            System.Windows.Media.RectangleGeometry RectangleGeometry_Control = new System.Windows.Media.RectangleGeometry();
            RectangleGeometry_Control.Rect = new Rect(tempPoint.X, tempPoint.Y, tempSize.Width, tempSize.Height);
            borGeometry = System.Windows.Media.Geometry.Combine(borGeometry, RectangleGeometry_Control, System.Windows.Media.GeometryCombineMode.Exclude, null);
            bor.Clip = borGeometry;


            FormTips tips = new FormTips(guideTitle, guideContent, showPosition, isShow, count, tipsNumber, width, height);
            switch (showPosition)
            {
                //位于控件左下方

                case 0:
                    // These offsets set where the bubble sits around the target; a position other
                    // than 0, 1 or 2 sets no Canvas coordinates at all.
                    Canvas.SetLeft(tips, tempPoint.X - 15);
                    Canvas.SetTop(tips, tempPoint.Y + tempSize.Height - 20);
                    break;
                //位于控件右上方
                case 1:
                    Canvas.SetLeft(tips, tempPoint.X + tempSize.Width - 5);
                    Canvas.SetTop(tips, tempPoint.Y - 20);
                    break;
                //位于控件左上方
                case 2:
                    // Places the bubble to the left of the target, by the bubble's own width plus
                    // 10.
                    Canvas.SetLeft(tips, tempPoint.X - tips.Width - 10);
                    Canvas.SetTop(tips, (tempPoint.Y - 20));
                    break;


            }
            // Removing before adding leaves exactly one subscription of each handler on this new
            // bubble.
            tips.OnNext -= nextEvent;
            tips.OnNext += nextEvent;
            tips.OnPrevious -= previousEvent;
            tips.OnPrevious += previousEvent;
            canvas.Children.Add(tips);

        }

        private void nextEvent()
        {
            // FormTips hides Next on the last step and in single-entry mode, so index stays inside
            // the list here.
            index++;
            //至少两个才会有第二个展示，第一个控件需删除后显示
            if (list[index-1] != null)
            {
                // Clearing removes the previous bubble so that only one bubble is on the canvas.
                canvas.Children.Clear();
            }

            // Repeats the constructor's choice; the step number passed is index + 1, so the third
            // entry shows as 3/Count.
            if (list.Count == 1)
            {
                show(list[index],false);
            }
            else
            {
                show(list[index], true, index+1,list.Count);
            }
        }
        private void previousEvent()
        {
            
        }
    }
}
