using System;
using System.Windows;
using System.Windows.Media.Imaging;
using ZALVALIN.CyleNoUtils;

namespace SmartBoardCyleNo.Usercontrol
{
    /// <summary>
    /// Interaction logic for UCImageView.xaml
    /// </summary>
    public partial class UCImageView : UCBase
    {
        public UCImageView() : base(UCType.IMAGEVIEW)
        {
            InitializeComponent();
        }

        public UCImageView(object imageLocation) : base(UCType.IMAGEVIEW)
        {
            InitializeComponent();
            this.setValue(imageLocation);
        }

        public override void setValue(object value)
        {
            string imageLocation = (value == null ? string.Empty : value.ToString());

            // An empty value with an image already loaded shows that image again instead of
            // clearing it. Only when no image is loaded does an empty value show the no-image
            // message.
            if (this.imageView.Source != null && imageLocation == String.Empty)
            {
                this.showImage();
            }
            else if (imageLocation == String.Empty)
            {
                this.hideImage();
            }
            else
            {
                try
                {
                    BitmapImage image = new BitmapImage();
                    image.BeginInit();
                    // OnLoad reads the whole image into memory, so the source file is not kept
                    // locked afterwards.
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.UriSource = new Uri(imageLocation, UriKind.RelativeOrAbsolute);
                    image.EndInit();
                    this.imageView.Source = image;
                    this.showImage();
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex, "Image could not be shown: " + imageLocation);
                    // Clearing Source means a later empty value shows the no-image message, not an
                    // older image.
                    this.imageView.Source = null;
                    this.hideImage();
                }
            }
        }

        private void showImage()
        {
            this.imageView.Visibility = Visibility.Visible;
            this.noImageMessageContainer.Visibility = Visibility.Collapsed;
        }

        private void hideImage()
        {
            this.imageView.Visibility = Visibility.Collapsed;
            this.noImageMessageContainer.Visibility = Visibility.Visible;
        }
    }
}
