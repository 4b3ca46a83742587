/*
 * Renders a string as an anti-aliased bitmap that is deliberately hard to read. The constructor
 * does all the drawing: it fills a confetti hatch background, draws each character in its own
 * horizontal slot with random shift and rotation, and then scatters small ink dots over the whole
 * image. The bitmap is exposed through Image and stays valid until Dispose, which the caller must
 * call.
 */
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

            // Each character is drawn turned and shifted at random.
            float step = (float)width / (text.Length + 1);
            // The width is split into text.Length + 1 slots, and character i is centred near slot
            // i + 0.5. For example, width 200 and 4 characters give step 40, so the characters
            // start near x = 20, 60, 100 and 140, each moved by -4..4 pixels.
            for (int i = 0; i < text.Length; i++)
            {
                // The transform is reset for each character so that one character's rotation of
                // -25..25 degrees does not add to the next.
                g.ResetTransform();
                g.TranslateTransform(step * (i + 0.5f) + m_random.Next(-4, 5), height * 0.15f + m_random.Next(-4, 5));
                g.RotateTransform(m_random.Next(-25, 26));
                g.DrawString(text[i].ToString(), font, ink, 0, 0);
            }
            // This reset lets the noise dots below use plain image coordinates rather than the
            // last character's rotated frame.
            g.ResetTransform();

            // The number of dots grows with the area. For example, 200×50 pixels gives 10000/30 =
            // 333 dots, each 0–2 pixels wide and high.
            for (int i = 0; i < width * height / 30; i++)
            {
                g.FillEllipse(ink, m_random.Next(width), m_random.Next(height), m_random.Next(3), m_random.Next(3));
            }
        }
    }

    public void Dispose()
    {
        m_image.Dispose();
    }
}
