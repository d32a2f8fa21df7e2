// Stand-in for UnityEngine.Quaternion (Unity engine value type).
using System;

namespace UnityEngine
{
    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public Vector3 eulerAngles
        {
            get
            {
                float ex = MathF.Asin(Math.Clamp(2f * (w * x - y * z), -1f, 1f));
                float ey = MathF.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y));
                float ez = MathF.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z));
                return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
            }
        }

        static float Degrees(float rad)
        {
            // Rounded to four decimals, unlike Unity, so 359.99998 gives 0 here.
            float d = (float)Math.Round(rad * Mathf.Rad2Deg, 4) % 360f;
            return d < 0 ? d + 360f : d;
        }
    }
}
