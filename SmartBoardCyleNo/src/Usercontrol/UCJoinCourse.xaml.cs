/*
 * Lets the board join a class by code, or shows the class it has already joined. setValue chooses
 * between a join form and a class-code display. The join button switches to a waiting view and
 * raises JoinClass with the entered code, and the close button raises CloseSession. If an event
 * has no subscriber, its button does nothing.
 */
using SmartBoardCyleNo.Common;
using System;
using System.Windows;
using System.Windows.Controls;
using SolveNex.Models;

namespace SmartBoardCyleNo.Usercontrol
{
    /// <summary>
    /// Interaction logic for UCJoinCourse.xaml
    /// </summary>
    public partial class UCJoinCourse : UCBase
    {
        private ClassroomSession activeClass;

        public delegate void JoinClassHandler(object sender, string classCode);
        public event JoinClassHandler JoinClass;

        public delegate void CloseSessionHandler(object sender, Object e);
        public event CloseSessionHandler CloseSession;

        public UCJoinCourse() : base(UCType.JOIN_CLASS)
        {
            InitializeComponent();
        }

        public UCJoinCourse(object args) : base(UCType.JOIN_CLASS)
        {
            InitializeComponent();
            // Only a ClassroomSession argument shows a class; anything else, null included, shows
            // the empty join form.
            this.setValue(args);
        }

        private async void joinClassButtonClickHandler(object sender, RoutedEventArgs e)
        {
            // Only a code of exactly seven characters is accepted. For example, "ABC1234" passes,
            // while "ABC123" is ignored without any message.
            if (classCodeTextBox.Text != String.Empty && classCodeTextBox.Text.Length == 7)
            {
                if (JoinClass != null)
                {
                    waitingLessonCodeTextBlock.Text = classCodeTextBox.Text;
                    joinClassFormContainer.Visibility = Visibility.Collapsed;
                    waitingClassFormContainer.Visibility = Visibility.Visible;

                    // The waiting view stays on screen for 500 ms before JoinClass runs. The code
                    // passed is read from the text box, which is hidden by then but still holds
                    // it.
                    await System.Threading.Tasks.Task.Delay(500);
                    this.JoinClass(this, classCodeTextBox.Text);
                }
            }
        }

        private void closeSessionButtonClickHandler(object sender, RoutedEventArgs e)
        {
            if (CloseSession != null)
            {
                this.CloseSession(this, null);
            }
        }

        public override void setValue(object value)
        {
            activeClass = value as ClassroomSession;
            // On null, every text field is cleared so that a previous code does not remain in the
            // join form.
            if (activeClass == null)
            {
                joinClassFormContainer.Visibility = Visibility.Visible;
                classCodeContanier.Visibility = Visibility.Collapsed;
                waitingClassFormContainer.Visibility = Visibility.Collapsed;

                this.classCodeTextBox.Text = String.Empty;
                this.lessonCodeTextBlock.Text = String.Empty;
                this.waitingLessonCodeTextBlock.Text = String.Empty;
            }
            else
            {
                classCodeContanier.Visibility = Visibility.Visible;
                joinClassFormContainer.Visibility = Visibility.Collapsed;
                waitingClassFormContainer.Visibility = Visibility.Collapsed;

                this.lessonCodeTextBlock.Text = activeClass.ClassCode;
            }
        }
    }
}
