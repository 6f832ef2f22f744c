/*
 * Holds five integer adjustment levels with neutral defaults and turns them into a GDI+
 * ImageAttributes. CreateMatrix maps brightness, contrast and saturation through the color-matrix
 * helper and applies gamma separately. Sharpen is stored but plays no part in the attributes.
 */
using System.Drawing.Imaging;
using Imaging.Reports.GraphicsUtil;

namespace Imaging.Reports
{
    public class ImageEnhanceSettings
    {
        private int _Brightness = 100;
        private int _Contrast = 100;
        private int _Saturation = 100;
        private int _Gamma = 200;
        private int _Sharpen = 0;
        /// <summary>
        /// Stays null until CreateMatrix runs or a value is assigned.
        /// </summary>
        private ImageAttributes _ImgAttributes = null;

        public int Brightness
        {
            get { return _Brightness; }
            set { _Brightness = value; }
        }

        public int Contrast
        {
            get { return _Contrast; }
            set { _Contrast = value; }
        }

        public int Saturation
        {
            get { return _Saturation; }
            set { _Saturation = value; }
        }

        public int Gamma
        {
            get { return _Gamma; }
            set { _Gamma = value; }
        }

        public int Sharpen
        {
            get { return _Sharpen; }
            set { _Sharpen = value; }
        }

        public ImageAttributes Attributes
        {
            get { return _ImgAttributes; }
            set { _ImgAttributes = value; }
        }
        
        public void CreateMatrix()
        {
            // 100 maps to 0 (no change) and 200 maps to 1.0.
            float brightness = ((float)_Brightness - 100) / 100;
            // Contrast and saturation treat 100 as a factor of 1.0, so 200 doubles the effect.
            float contrast = (float)_Contrast / 100;
            float saturation = (float)_Saturation / 100;
            // Inverted mapping: the default 200 gives 1.1, 300 gives 0.1 and 0 gives 3.1. It stays
            // positive across the trackbar range of 0 to 300.
            float gamma = 3.1F - (float)_Gamma / 100;

            VeltalorColorMatrix dcolm = new VeltalorColorMatrix();
            dcolm.SetBrightness(brightness);
            dcolm.SetContrast(contrast);
            dcolm.SetSaturation(saturation);
            ColorMatrix cm  = dcolm.GetColorMatrix();
            _ImgAttributes = new ImageAttributes();
            _ImgAttributes.SetColorMatrix(cm);
            _ImgAttributes.SetGamma(gamma);
        }

        /// <summary>
        /// The copy gets its own ImageAttributes through CreateMatrix, so changing one settings
        /// object's attributes does not change the other's.
        /// </summary>
        public ImageEnhanceSettings MakeCopy()
        {
            ImageEnhanceSettings ims = new ImageEnhanceSettings();
            ims.Brightness = _Brightness;
            ims.Contrast = _Contrast;
            ims.Gamma = _Gamma;
            ims.Saturation = _Saturation;
            ims.Sharpen = _Sharpen;
            ims.CreateMatrix();
            return ims;
        }
    }
}
