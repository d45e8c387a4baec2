using System.Windows.Controls;

namespace SmartBoardCyleNo.Usercontrol
{
    /// <summary>
    /// Base of the controls MainWindow shows in its content panel: each knows its type and takes the
    /// value MainWindow passes on.
    /// </summary>
    public abstract class UCBase : UserControl
    {
        protected UCBase(UCType ucType)
        {
            this.UCType = ucType;
        }

        public UCType UCType { get; private set; }

        public abstract void setValue(object value);
    }
}
