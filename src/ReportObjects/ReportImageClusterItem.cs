/*
 * Holds one image in a report cluster: a display image, an optional sharpened preview of it, and a
 * path to a higher-resolution file that is read from disk on each request. The Sharpness setter
 * builds the preview with an unsharp mask. The hi-res accessors apply the same mask settings to
 * the loaded file when sharpness is positive. When the path is empty or the file does not exist,
 * they fall back to the display image, while flags and slice annotations travel with the item for
 * the report layout.
 */
using System.IO;
using Leadtools.Codecs;
using Leadtools;
using Leadtools.ImageProcessing.Effects;

namespace Imaging.Reports.ReportObjects
{
    public class ReportImageClusterItem
    {
        string mHiResImageLoadPath = "";
        int mImageNumber = -1;
        System.Drawing.Image mImage;
        /// <summary>
        /// Sharpened copy of mImage built by the Sharpness setter; null means the plain image is
        /// shown.
        /// </summary>
        System.Drawing.Image mSharpenedImage = null;
        bool mHighlighted = false;

        SliceAnnotationSet mSliceAnnotations = new SliceAnnotationSet();
        bool mIncluded = true;
        int mSharpness = 0;

        public bool IsIncluded
        {
            get { return mIncluded; }
            set { mIncluded = value; }
        }
        public bool IsHighlighted
        {
            get { return mHighlighted; }
            set { mHighlighted = value; }
        }
        /// <summary>
        /// Returns the sharpened preview when one exists, otherwise the base image. Setting a new
        /// image drops the preview but leaves mSharpness unchanged, so the new image stays
        /// unsharpened until Sharpness is assigned again.
        /// </summary>
        public System.Drawing.Image ShownImage
        {
            get 
            {
                if (mSharpenedImage != null)
                    return mSharpenedImage;
                else
                    return mImage; 
            }
            set
            {
                mSharpenedImage = null;
                mImage = value;
            }
        }
        public System.Drawing.Image HiResImage
        {
            // Decodes the file on every access, so each call returns a new image that the caller
            // owns; the raster image and codec object are disposed here after conversion. Only a
            // positive sharpness is applied, with the same radius 25 and threshold 30 as the
            // preview. The fallback returns the item's own display image, not a copy.
            get
            {
                if (mHiResImageLoadPath != "" && File.Exists(mHiResImageLoadPath))
                {
                    RasterCodecs codecs = new RasterCodecs();

                    RasterImage img = codecs.Load(mHiResImageLoadPath);
                    
                    if (mSharpness > 0)
                    {
                        UnsharpMaskCommand sharpcommand = new UnsharpMaskCommand();
                        sharpcommand.Amount = mSharpness;
                        sharpcommand.Radius = 25;
                        sharpcommand.Threshold = 30;
                        sharpcommand.Run(img);
                    }
                    System.Drawing.Image returnimg = Leadtools.Drawing.RasterImageConverter.ConvertToImage(img, Leadtools.Drawing.ConvertToImageOptions.None);
                    img.Dispose();
                    codecs.Dispose();
                    return returnimg;
                }
                else
                {
                    return ShownImage;  // fall back in case the load path is not correct (happens when the programs are on a disc w/o write access)
                }
            }
        }
        /// <summary>
        /// Same load as HiResImage, also reporting the file's horizontal resolution, which is read
        /// before sharpening. In the fallback the display image's float resolution is truncated, so
        /// 299.9 becomes 299, and dpi is 0 when there is no image.
        /// </summary>
        public System.Drawing.Image GetHiResImage(out int dpi)
        {
            if (mHiResImageLoadPath != "" && File.Exists(mHiResImageLoadPath))
            {
                RasterCodecs codecs = new RasterCodecs();

                RasterImage img = codecs.Load(mHiResImageLoadPath);
                dpi = img.XResolution;
                if (mSharpness > 0)
                {
                    UnsharpMaskCommand sharpcommand = new UnsharpMaskCommand();
                    sharpcommand.Amount = mSharpness;
                    sharpcommand.Radius = 25;
                    sharpcommand.Threshold = 30;
                    sharpcommand.Run(img);
                }
                System.Drawing.Image returnimg = Leadtools.Drawing.RasterImageConverter.ConvertToImage(img, Leadtools.Drawing.ConvertToImageOptions.None);
                img.Dispose();
                codecs.Dispose();
                return returnimg;
            }
            else
            {
                if (ShownImage != null)
                    dpi = (int)ShownImage.HorizontalResolution;
                else
                    dpi = 0;
                return ShownImage;  // fall back in case the load path is not correct (happens when the programs are on a disc w/o write access)
            }
        }
      
        public string HiResPath	
        { 
            get { return mHiResImageLoadPath;}
           set { mHiResImageLoadPath = value; }
        }
        
        public int ImageNumber
        {
            get { return mImageNumber; }
            set { mImageNumber = value; }
        }
        
        public SliceAnnotationSet Annotations
        {
            get { return mSliceAnnotations; }
            set { mSliceAnnotations = value; }
        }
        /// <summary>
        /// Clamps to the range -1000 to 1000, so 1500 is stored as 1000. Zero removes the preview.
        /// Any other value, negative included, runs the mask on the base image rather than on the
        /// previous preview, so repeated assignments do not stack. The old preview is disposed only
        /// after the new mask has run.
        /// </summary>
        public int Sharpness
        {
            get{ return mSharpness; }
            set
            {
                mSharpness = value;
                if (mSharpness > 1000)
                    mSharpness = 1000;
                if (mSharpness < -1000)
                    mSharpness = -1000;
                if (mSharpness == 0)
                {
                    mSharpenedImage = null;
                    return;
                }
                RasterImage ltimg = Leadtools.Drawing.RasterImageConverter.ConvertFromImage(mImage, Leadtools.Drawing.ConvertFromImageOptions.None);
                UnsharpMaskCommand sharpcommand = new UnsharpMaskCommand();
                sharpcommand.Amount = mSharpness;
                sharpcommand.Radius = 25;
                sharpcommand.Threshold = 30;
                sharpcommand.Run(ltimg);
                if (mSharpenedImage != null)
                    mSharpenedImage.Dispose();
                mSharpenedImage = Leadtools.Drawing.RasterImageConverter.ConvertToImage(ltimg, Leadtools.Drawing.ConvertToImageOptions.None);
                ltimg.Dispose();
            }
        }
        /// <summary>
        /// Hands the caller the raw raster image, sharpened when sharpness is positive, and leaves
        /// disposing it to the caller. Returns false with a null image and dpi 0 when the path is
        /// empty or the file is missing.
        /// </summary>
        public bool GetLtImage(out RasterImage img, out int dpi)
        {
            if (mHiResImageLoadPath != "" && File.Exists(mHiResImageLoadPath))
            {
                RasterCodecs codecs = new RasterCodecs();
                img = codecs.Load(mHiResImageLoadPath);
                if (mSharpness > 0)
                {
                    UnsharpMaskCommand sharpcommand = new UnsharpMaskCommand();
                    sharpcommand.Amount = mSharpness;
                    sharpcommand.Radius = 25;
                    sharpcommand.Threshold = 30;
                    sharpcommand.Run(img);
                }
                dpi = img.XResolution;
                return true;
            }
            else
            {
                img = null;
                dpi = 0;
                return false;
            }
        }
    }
}
