using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

/// <summary>
/// A bitmap of the given text, warped and speckled so that it is hard to read by machine.
/// </summary>
public class CaptchaImage : IDisposable
{
    private Bitmap m_image;
    private Random m_random = new Random();

    public Image Image
    {
        get { return m_image; }
    }

    public CaptchaImage(string text, int width, int height, string familyName)
    {
        m_image = new Bitmap(width, height);
        using (Graphics g = Graphics.FromImage(m_image))
        using (Font font = new Font(familyName, height * 0.6f, FontStyle.Bold, GraphicsUnit.Pixel))
        using (HatchBrush background = new HatchBrush(HatchStyle.SmallConfetti, Color.LightGray, Color.White))
        using (HatchBrush ink = new HatchBrush(HatchStyle.LargeConfetti, Color.DimGray, Color.Black))
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
            g.FillRectangle(background, 0, 0, width, height);

            // The text is laid into a path that is then bent by moving its corners at random.
            GraphicsPath path = new GraphicsPath();
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            path.AddString(text, font.FontFamily, (int)font.Style, font.Size, new Rectangle(0, 0, width, height), format);
            float v = 4F;
            PointF[] corners =
            {
                new PointF(m_random.Next(width) / v, m_random.Next(height) / v),
                new PointF(width - m_random.Next(width) / v, m_random.Next(height) / v),
                new PointF(m_random.Next(width) / v, height - m_random.Next(height) / v),
                new PointF(width - m_random.Next(width) / v, height - m_random.Next(height) / v)
            };
            path.Warp(corners, new RectangleF(0, 0, width, height), new Matrix(), WarpMode.Perspective, 0F);
            g.FillPath(ink, path);

            for (int i = 0; i < width * height / 30; i++)
            {
                g.FillEllipse(ink, m_random.Next(width), m_random.Next(height), m_random.Next(3), m_random.Next(3));
            }
            path.Dispose();
        }
    }

    public void Dispose()
    {
        m_image.Dispose();
    }
}
