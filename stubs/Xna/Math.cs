// Stand-in for the XNA Framework 3.1: the math types that the screen saver calls. The matrix work is
// handed on to System.Numerics, whose conventions (row vectors, right-handed) are XNA's.
using System;
using N = System.Numerics;

namespace Microsoft.Xna.Framework
{
    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static Vector2 Zero { get { return new Vector2(0, 0); } }

        public static Vector2 operator *(Vector2 value, float scale)
        {
            return new Vector2(value.X * scale, value.Y * scale);
        }
    }

    /// <summary>
    /// XNA's Vector3 also defines == and != and many more helpers; this stub has only the members
    /// shown, so vectors compare only through the default struct Equals.
    /// </summary>
    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Vector3(float value) : this(value, value, value)
        {
        }

        public static Vector3 Zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 Up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 Forward { get { return new Vector3(0, 0, -1); } }
        public static Vector3 Backward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 UnitZ { get { return new Vector3(0, 0, 1); } }

        internal N.Vector3 ToNumerics()
        {
            return new N.Vector3(X, Y, Z);
        }

        internal static Vector3 FromNumerics(N.Vector3 value)
        {
            return new Vector3(value.X, value.Y, value.Z);
        }

        public static Vector3 Transform(Vector3 position, Matrix matrix)
        {
            return FromNumerics(N.Vector3.Transform(position.ToNumerics(), matrix.value));
        }

        public static float Distance(Vector3 value1, Vector3 value2)
        {
            return N.Vector3.Distance(value1.ToNumerics(), value2.ToNumerics());
        }

        public static Vector3 operator +(Vector3 value1, Vector3 value2)
        {
            return new Vector3(value1.X + value2.X, value1.Y + value2.Y, value1.Z + value2.Z);
        }

        public static Vector3 operator -(Vector3 value1, Vector3 value2)
        {
            return new Vector3(value1.X - value2.X, value1.Y - value2.Y, value1.Z - value2.Z);
        }

        public static Vector3 operator *(Vector3 value1, Vector3 value2)
        {
            return new Vector3(value1.X * value2.X, value1.Y * value2.Y, value1.Z * value2.Z);
        }

        public static Vector3 operator *(Vector3 value, float scale)
        {
            return new Vector3(value.X * scale, value.Y * scale, value.Z * scale);
        }

        public static Vector3 operator *(float scale, Vector3 value)
        {
            return value * scale;
        }

        public static Vector3 operator /(Vector3 value, float divider)
        {
            return new Vector3(value.X / divider, value.Y / divider, value.Z / divider);
        }
    }

    /// <summary>
    /// Unlike XNA's Matrix, whose sixteen elements are public fields M11 to M44 and which defines
    /// == and !=, this stub keeps the elements in a System.Numerics matrix that only this assembly
    /// can reach, and it has no equality operators.
    /// </summary>
    public struct Matrix
    {
        internal N.Matrix4x4 value;

        private Matrix(N.Matrix4x4 value)
        {
            this.value = value;
        }

        public static Matrix Identity { get { return new Matrix(N.Matrix4x4.Identity); } }

        public static Matrix CreateFromYawPitchRoll(float yaw, float pitch, float roll)
        {
            return new Matrix(N.Matrix4x4.CreateFromYawPitchRoll(yaw, pitch, roll));
        }

        public static Matrix CreateTranslation(Vector3 position)
        {
            return new Matrix(N.Matrix4x4.CreateTranslation(position.ToNumerics()));
        }

        public static Matrix CreateScale(float scale)
        {
            return new Matrix(N.Matrix4x4.CreateScale(scale));
        }

        public static Matrix CreateScale(Vector3 scales)
        {
            return new Matrix(N.Matrix4x4.CreateScale(scales.ToNumerics()));
        }

        public static Matrix CreateRotationX(float radians)
        {
            return new Matrix(N.Matrix4x4.CreateRotationX(radians));
        }

        public static Matrix CreateRotationY(float radians)
        {
            return new Matrix(N.Matrix4x4.CreateRotationY(radians));
        }

        public static Matrix CreateRotationZ(float radians)
        {
            return new Matrix(N.Matrix4x4.CreateRotationZ(radians));
        }

        public static Matrix CreateLookAt(Vector3 cameraPosition, Vector3 cameraTarget, Vector3 cameraUpVector)
        {
            return new Matrix(N.Matrix4x4.CreateLookAt(cameraPosition.ToNumerics(), cameraTarget.ToNumerics(), cameraUpVector.ToNumerics()));
        }

        public static Matrix CreatePerspectiveFieldOfView(float fieldOfView, float aspectRatio, float nearPlaneDistance, float farPlaneDistance)
        {
            return new Matrix(N.Matrix4x4.CreatePerspectiveFieldOfView(fieldOfView, aspectRatio, nearPlaneDistance, farPlaneDistance));
        }

        public static Matrix operator *(Matrix matrix1, Matrix matrix2)
        {
            return new Matrix(matrix1.value * matrix2.value);
        }
    }

    public static class MathHelper
    {
        public const float Pi = (float)Math.PI;
        public const float PiOver2 = (float)(Math.PI / 2);

        public static float ToRadians(float degrees)
        {
            return (float)(degrees * Math.PI / 180);
        }
    }

    public struct Point
    {
        public int X;
        public int Y;

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }
    }

    public struct Rectangle
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
    }
}
