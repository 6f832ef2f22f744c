/*
 * Turns a list of annotations into the footer's bytes and back. Write copies the input into a
 * list, because the count has to be written before the entries. Read reverses the steps: it builds
 * the class that matches each type byte, and that object then loads its own bytes.
 */
using System.Collections.Generic;
using System.IO;

namespace Imaging.Reports.AnnotationDialog
{
    /// <summary>
    /// The image footer's annotation block (ANNOTATION_TAG) and measurement block
    /// (IMAGE_MEASUREMENTS_TAG): a 16-bit count, then for each annotation its type byte, a 32-bit
    /// length and the annotation's own data (CreateFooterTagData, read back by LoadAnnotation).
    /// </summary>
    internal static class FooterAnnotations
    {
        public static byte[] Write(IEnumerable<AnnotationBase> annotations)
        {
            List<AnnotationBase> list = new List<AnnotationBase>(annotations);
            BinaryWriter writer = new BinaryWriter(new MemoryStream());
            // For example, one Line whose data is 20 bytes gives 2 + 1 + 4 + 20 = 27 bytes in all.
            writer.Write((short)list.Count);
            foreach (AnnotationBase annotation in list)
            {
                byte[] data = annotation.CreateFooterTagData();
                writer.Write((byte)annotation.AnnotationType);
                // The length goes before the data, so a reader can take the right number of bytes
                // without knowing the annotation's own format.
                writer.Write(data.Length);
                writer.Write(data);
            }
            return ((MemoryStream)writer.BaseStream).ToArray();
        }

        public static List<AnnotationBase> Read(byte[] data)
        {
            List<AnnotationBase> list = new List<AnnotationBase>();
            BinaryReader reader = new BinaryReader(new MemoryStream(data));
            int count = reader.ReadInt16();
            for (int i = 0; i < count; i++)
            {
                AnnotationType type = (AnnotationType)reader.ReadByte();
                // The length-prefixed bytes are read before the type is checked. This way a type
                // with no case below is skipped, and the reader still stays at the start of the
                // next entry.
                byte[] annotationData = reader.ReadBytes(reader.ReadInt32());
                AnnotationBase annotation = null;
                switch (type)
                {
                    case AnnotationType.Line:
                        annotation = new LineAnnotation();
                        break;
                    case AnnotationType.Arrow:
                        annotation = new ArrowAnnotation();
                        break;
                    case AnnotationType.Ellipse:
                        annotation = new EllipseAnnotation();
                        break;
                    case AnnotationType.Rectangle:
                        annotation = new RectangleAnnotation();
                        break;
                    case AnnotationType.Label:
                        annotation = new LabelAnnotation();
                        break;
                    case AnnotationType.Distance:
                    case AnnotationType.Angle3:
                    case AnnotationType.Angle4:
                        // All three measurement types share one class, which is told its type when
                        // it is created.
                        annotation = new ImageMeasurement(type);
                        break;
                }
                if (annotation != null)
                {
                    annotation.LoadAnnotation(annotationData);
                    list.Add(annotation);
                }
            }
            return list;
        }
    }
}
