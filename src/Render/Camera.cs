using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.DirectX;

namespace Render
{
    /// <summary>
    /// A camera that the arrow keys move (Up and Down forward and back, Left and Right to the sides,
    /// two units a second) and the mouse turns. It starts looking at the origin.
    /// </summary>
    public class Camera
    {
        private const float Speed = 2f;
        private Stopwatch clock = Stopwatch.StartNew();
        private Vector3 position = new Vector3(5, 5, 5);
        private Vector3 lookat = new Vector3(0, 0, 0);
        private Vector3 up = new Vector3(0, 0, 1);
        private HashSet<Keys> keys = new HashSet<Keys>();
        private int mousex = -1;
        private int mousey = -1;

        public Vector3 Position_Vector { get { return position; } }
        public Vector3 LookAt_Vector { get { return lookat; } }
        public Vector3 Up_Vector { get { return up; } }

        public Camera(Form form)
        {
            form.KeyPreview = true;
            form.KeyDown += delegate (object sender, KeyEventArgs e) { keys.Add(e.KeyCode); };
            form.KeyUp += delegate (object sender, KeyEventArgs e) { keys.Remove(e.KeyCode); };
        }

        /// <summary>
        /// Moves the camera for each arrow key held, by the time since the last call.
        /// </summary>
        public void Update()
        {
            float step = Speed * (float)clock.Elapsed.TotalSeconds;
            clock.Restart();
            Vector3 forward = Vector3.Normalize(lookat - position) * step;
            Vector3 right = Vector3.Normalize(Vector3.Cross(lookat - position, up)) * step;
            Vector3 move = new Vector3();
            if (keys.Contains(Keys.Up)) move += forward;
            if (keys.Contains(Keys.Down)) move -= forward;
            if (keys.Contains(Keys.Right)) move += right;
            if (keys.Contains(Keys.Left)) move -= right;
            position += move;
            lookat += move;
        }

        /// <summary>
        /// Turns the camera about its position by the mouse's movement since the last call.
        /// </summary>
        public void UpdateCameraWithMouse(int x, int y)
        {
            if (mousex != -1)
            {
                Vector3 look = lookat - position;
                float yaw = (mousex - x) * 0.01f;
                look = new Vector3(look.X * (float)Math.Cos(yaw) - look.Y * (float)Math.Sin(yaw), look.X * (float)Math.Sin(yaw) + look.Y * (float)Math.Cos(yaw), look.Z + (mousey - y) * 0.01f * (float)Math.Sqrt(Vector3.Dot(look, look)));
                lookat = position + look;
            }
            mousex = x;
            mousey = y;
        }
    }
}
