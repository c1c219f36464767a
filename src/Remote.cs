/*
 * Paints a grid of keys and maps each click to the key under it. A key either opens setup prompts
 * or posts its label to the configured host. The title bar shows the last label sent, or the error
 * message from a failed send. The saved window position is applied when the window is built, and
 * written back on close.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace EldaLin
{
    // The remote window: a grid of keys that send their labels to the host.
    class Remote : Form
    {
        /// <summary>
        /// Fifteen slots fill five rows of three, read row by row; each "-" slot is left empty.
        /// </summary>
        static readonly string[] Grid = "Power Mute Setup - Up - Left OK Right Back Down Home Vol- - Vol+".Split(' ');

        internal readonly List<Key> Buttons = new List<Key>();

        public Remote()
        {
            Text = "EldaLin";
            ClientSize = new Size(250, 310);
            for (int i = 0; i < Grid.Length; i++)
            {
                // Declaring the label inside the loop gives each lambda its own copy, so every key
                // presses its own label.
                string label = Grid[i];
                if (label == "-") continue;
                // For example, index 7 ("OK") is column 1, row 2, giving x = 90 and y = 130.
                Buttons.Add(new Key(new RectangleF(10 + i % 3 * 80, 10 + i / 3 * 60, 70, 50), label,
                    label == "Power" ? Color.Red : (Color?)null, () => Press(label)) { Round = label == "Power" || label == "OK" });
            }
            // A negative coordinate means no position has been saved, so Windows places the
            // window.
            if (Settings.X >= 0 && Settings.Y >= 0)
            {
                StartPosition = FormStartPosition.Manual;
                Location = new Point(Settings.X, Settings.Y);
            }
        }

        void Press(string label)
        {
            // Until Settings reports it is configured, every key opens the host and key prompts
            // instead of sending.
            if (label == "Setup" || !Settings.Configured)
            {
                Settings.Host = Interaction.InputBox("Host (name:port)", "Setup", Settings.Host).Trim();
                Settings.Key = Interaction.InputBox("API key", "Setup", Settings.Key).Trim();
                Settings.Save();
                return;
            }
            try
            {
                // The label is sent as the request body to /key on the host.
                new WebClient { Headers = { ["X-Api-Key"] = Settings.Key } }.UploadString("http://" + Settings.Host + "/key", label);
                Text = label;
            }
            catch (Exception e) { Text = e.Message; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            foreach (Key k in Buttons)
                using (var brush = new SolidBrush(k.Tint ?? Color.LightGray))
                {
                    if (k.Round) e.Graphics.FillEllipse(brush, k.Area);
                    else e.Graphics.FillRectangle(brush, k.Area);
                    TextRenderer.DrawText(e.Graphics, k.Label, Font, Rectangle.Round(k.Area), ForeColor);
                }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Keys are 80 and 60 pixels apart but only 70 by 50 in size, so a point lies in at
            // most one key.
            foreach (Key k in Buttons)
                if (k.Area.Contains(e.Location)) k.Do();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The position must be stored before Save, so the next start can restore it.
            Settings.X = Left; Settings.Y = Top;
            Settings.Save();
            base.OnFormClosed(e);
        }
    }
}
