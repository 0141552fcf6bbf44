// Stand-in for DevExpress.Utils.ImageCollection and DevExpress.Images (see README): only the members
// this project's code calls. Gallery images are blank 16x16 placeholders.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;

namespace DevExpress.Utils
{
    /// <summary>
    /// An image with the key name it is found by.
    /// </summary>
    public class ImageInfo
    {
        public string Name { get; set; }

        public Image Image { get; set; }
    }

    /// <summary>
    /// The images of an ImageCollection, found by index or by key name.
    /// </summary>
    public class Images
    {
        public Images()
        {
            this.InnerImages = new List<ImageInfo>();
        }

        public List<ImageInfo> InnerImages { get; private set; }

        public int Count
        {
            get { return this.InnerImages.Count; }
        }

        public Image this[int index]
        {
            get { return index >= 0 && index < this.Count ? this.InnerImages[index].Image : null; }
        }

        public Image this[string name]
        {
            get { return this.InnerImages.Where(i => i.Name == name).Select(i => i.Image).FirstOrDefault(); }
        }

        public void SetKeyName(int index, string name)
        {
            this.InnerImages[index].Name = name;
        }
    }

    /// <summary>
    /// A list of images shared by the controls that paint them, such as state images of a tree.
    /// </summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollection()
        {
            this.Images = new Images();
        }

        public ImageCollection(IContainer container) : this()
        {
            container.Add(this);
        }

        public Images Images { get; private set; }

        /// <summary>
        /// Setting it adds the images that the designer stored in the resources.
        /// </summary>
        public ImageCollectionStreamer ImageStream
        {
            set
            {
                foreach (var image in value.GetImages())
                {
                    this.AddImage(image);
                }
            }
        }

        public void AddImage(Image image)
        {
            this.Images.InnerImages.Add(new ImageInfo { Image = image });
        }

        public void InsertGalleryImage(string name, string galleryPath, Image image, int index)
        {
            this.Images.InnerImages.Insert(index, new ImageInfo { Name = name, Image = image });
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>
    /// The images of a collection as stored in resources: each a length and its PNG bytes.
    /// </summary>
    [TypeConverter(typeof(ImageCollectionStreamerConverter))]
    public class ImageCollectionStreamer
    {
        private readonly byte[] _data;

        public ImageCollectionStreamer(byte[] data)
        {
            _data = data;
        }

        public IEnumerable<Image> GetImages()
        {
            var reader = new BinaryReader(new MemoryStream(_data));
            while (reader.BaseStream.Position < _data.Length)
            {
                yield return Image.FromStream(new MemoryStream(reader.ReadBytes(reader.ReadInt32())));
            }
        }
    }

    /// <summary>
    /// Converts the stored bytes of a resource to an ImageCollectionStreamer.
    /// </summary>
    public class ImageCollectionStreamerConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(byte[]) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var data = value as byte[];
            return data != null ? new ImageCollectionStreamer(data) : base.ConvertFrom(context, culture, value);
        }
    }
}

namespace DevExpress.Images
{
    /// <summary>
    /// The image gallery; every image is a blank 16x16 placeholder.
    /// </summary>
    public class ImageResourceCache
    {
        public static readonly ImageResourceCache Default = new ImageResourceCache();

        public Image GetImage(string path)
        {
            return new Bitmap(16, 16);
        }
    }
}
