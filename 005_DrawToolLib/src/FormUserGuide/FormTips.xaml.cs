/*
 * Builds a guide bubble control. It sets the bubble's size and texts, decides which of the Next,
 * Skip and Know buttons and the step counter are visible, and draws an outline whose pointer side
 * is chosen by showPosition. Button captions come from the shared language strings. Next and
 * Previous clicks are passed on through the OnNext and OnPrevious events, which the guide window
 * subscribes to, while Skip closes the window that holds the control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace FormUserGuide
{
    /// <summary>
    /// FormTips.xaml 的交互逻辑
    /// </summary>
    public partial class FormTips : UserControl
    {
        /// <summary>
        /// currenIndex is the 1-based step number and count is the total; showPosition 0, 1 and 2
        /// pick the pointer side, and any other value uses the default shape.
        /// </summary>
        public FormTips(string title,string content,int showPosition,bool showButtons=false,int count=1, int currenIndex = 1,int width = 350,int height = 250)
        {
            InitializeComponent();
            this.Width = width;
            this.Height = height;
            tbxTitle.Text = title;
            tbxContant.Text = content;
            if (showButtons)//展示两个按钮
            {
                // On every step but the last, Know is hidden and Next and Skip keep their markup
                // visibility; on the last step (e.g. 5 of 5) only Know is shown, so Next can never
                // advance past the final entry.
                if(currenIndex != count)//若非最后一个控件，只展示下一步按钮
                {
                    btnKnow.Visibility = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    btnKnow.Visibility = System.Windows.Visibility.Visible;
                    btnNext.Visibility = System.Windows.Visibility.Collapsed;
                    btnClose.Visibility = System.Windows.Visibility.Collapsed;
                    btnKnow.Margin = new Thickness(0,0,13, 5);
                }
                
                // Shows the step counter as current/total, e.g. "2/5".
                tbxInfo.Text = currenIndex.ToString() +"/" + count.ToString();

            }
            else//只展示一个按钮
            {
                // Without step buttons, Next, Skip, the counter and Know are all collapsed.
                this.btnNext.Visibility = System.Windows.Visibility.Collapsed;
                this.btnClose.Visibility = System.Windows.Visibility.Collapsed;
                this.tbxInfo.Visibility = System.Windows.Visibility.Collapsed;
                this.btnKnow.Visibility = System.Windows.Visibility.Collapsed;
            }


            this.btnClose.Content = MultiLingual.PublicLanguage._Skip;
            this.btnNext.Content = MultiLingual.PublicLanguage._Next;
            this.btnKnow.Content = MultiLingual.PublicLanguage._Knows;

            // The outline uses fixed coordinates inside the box from x 10 to 200 and y 10 to 100,
            // and they do not change with the width and height arguments.
            System.Windows.Media.PathGeometry geometry = new System.Windows.Media.PathGeometry();
            System.Windows.Media.PathFigure figure = new System.Windows.Media.PathFigure();

            figure.StartPoint = new System.Windows.Point(10, 10); //起点
            switch (showPosition)
            {
                //气泡在控件左下方，箭头指向控件
                case 0:

                    // The pointer is a small triangle on the y = 10 edge between x = 20 and x =
                    // 30, with its tip at (25, 5); the figure then returns to the start and runs
                    // around the other three edges.
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(20, 10), true));//气泡底部的气泡头位置
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(25, 5), true));//终点
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(30, 10), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(10, 10), true));///气泡底部左边缘

                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(200, 10), true));//气泡右边缘
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(200, 100), true));//气泡上边缘
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(10, 100), true));//气泡左边缘

                    break;

                //气泡在控件右上方，箭头指向控件
                case 1:

                    // Here the pointer is drawn after the outer edges, on the x = 10 edge between
                    // y = 20 and y = 30, with its tip at (5, 25).
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(200, 10), true));//气泡右边缘
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(200, 100), true));//气泡上边缘
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(10, 100), true));//气泡左边缘

                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(10, 20), true));//气泡底部的气泡头位置
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(5, 25), true));//终点
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(10, 30), true));

                    break;

                //气泡在控件左上方，箭头指向控件
                case 2:

                    // The path runs down the x = 200 edge to (200, 100), back up to the pointer
                    // between y = 30 and y = 40 with its tip at (205, 35), and then down to the
                    // corner again.
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(200, 10), true));//气泡右边缘
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(200, 100), true));//气泡上边缘

                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(200, 30), true));//气泡底部的气泡头位置
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(205, 35), true));//终点
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(200, 40), true));

                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(200, 100), true));//气泡上边缘
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(10, 100), true));//气泡左边缘

                    btnCloseForm.Margin = new Thickness(0, 0, 13, 8);
                    break;

                default:

                    // Same as case 0, but the pointer is taller and its tip reaches (25, 0).
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(20, 10), true));//气泡底部的气泡头位置
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(25, 0), true));//终点
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(30, 10), true));
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(10, 10), true));///气泡底部左边缘

                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(200, 10), true));//气泡右边缘
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(200, 100), true));//气泡上边缘
                    figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(10, 100), true));//气泡左边缘
                    break;
                
                
            }


            geometry.Figures.Add(figure);
            this.path.Data = geometry;



        }

        public delegate void NextEventHandler();
        public event NextEventHandler OnNext;

        public delegate void PreviousEventHandler();
        public event PreviousEventHandler OnPrevious;

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Closes whichever window hosts this control, which ends the whole guide rather than
            // just this bubble.
            Window.GetWindow(this).Close();
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            // The event is invoked without a null check, so a handler must be attached before the
            // button is clicked; GuideWin attaches one to each bubble it creates.
            OnNext();
        }
        private void btnPrevious_Click(object sender, RoutedEventArgs e)
        {
            OnPrevious();
        }
    }
}
