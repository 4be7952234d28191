/*
 * Supplies 2D geometry for motion: rotating vectors by degrees, bouncing a velocity off a wall
 * line, and intersecting lines or segments. The wall-based Reflect overloads pass down to the
 * vector-and-normal form.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace ixroto.wpf
{
    public class Physics
    {
        public static Point? LineCollision(Point p11, Point p12, Point p21, Point p22)
        {
            return Physics.LineCollision(p11, p12, p21, p22, true);
        }

        /// <summary>
        /// Takes the angle in degrees. With WPF's downward Y axis a positive angle turns clockwise
        /// on screen, so (1, 0) rotated by 90 gives about (0, 1), since cos 90° is not exactly zero
        /// in floating point.
        /// </summary>
        public static Vector Rotate(Vector v, double a)
        {
            a = a / 180 * Math.PI;
            double x = v.X * Math.Cos(a) - v.Y * Math.Sin(a);
            double y = v.X * Math.Sin(a) + v.Y * Math.Cos(a);
            return new Vector(x, y);
        }

        public static Point Reflect(Point speed, LineGeometry wall)
        {
            Vector vector = Reflect(new Vector(speed.X, speed.Y), wall);
            return new Point(vector.X, vector.Y);
        }

        public static Vector Reflect(Vector speed, LineGeometry wall)
        {
            Vector v = new Vector(wall.StartPoint.X - wall.EndPoint.X, wall.StartPoint.Y - wall.EndPoint.Y);
            v = Rotate(v, 90);
            v.Normalize();
            return Reflect(speed, v);
        }

        /// <summary>
        /// Computes v - 2(v·n)n with n expected to be unit length: (1, 1) against normal (0, 1)
        /// gives dot 1 and result (1, -1). The normal's sign does not matter because it appears
        /// twice.
        /// </summary>
        public static Vector Reflect(Vector vector, Vector vectorNormal)
        {
            float Cos = (float)Vector.Multiply(vector, vectorNormal);

            Vector projection = new Vector(vectorNormal.X * Cos * 2, vectorNormal.Y * Cos * 2);
            Vector reflected = new Vector(vector.X - projection.X, vector.Y - projection.Y);

            return reflected;
        }

        /// <summary>
        /// Works in slope-intercept form. The tiny endpoint offsets keep a vertical line from
        /// dividing by zero, giving a very large slope instead, and make exact parallels unlikely.
        /// They also shift the endpoints by up to 0.000002.
        /// </summary>
        public static Point? LineCollision(Point p11, Point p12, Point p21, Point p22, bool Segment)
        {
            //исправление для паралелльності
            p22.Y = p22.Y + 0.000001;
            p12.Y = p12.Y + 0.000002;
            p12.X = p12.X + 0.000001;
            p22.X = p22.X + 0.000002;
            // вычисляем k и b обеих линий
            double k1 = ((p12.Y - p11.Y) / (p12.X - p11.X));
            double b1 = (p11.Y - (k1 * p11.X));
            double k2 = ((p22.Y - p21.Y) / (p22.X - p21.X));
            double b2 = (p21.Y - (k2 * p21.X));
            if (k1 == k2) return null;

            Point p0 = new Point();  //# кросс линии и определяет его координаты

            // With (0,0)-(2,2) and (0,2)-(2,0), k is about 1 and -1 and b is about 0 and 2, so the
            // crossing is x = 1, y = 1.
            p0.X = ((b2 - b1) / (k1 - k2));
            p0.Y = ((k1 * p0.X) + b1);

            if (Segment) // если мы пытаемся вычислить пересечение двух отрезков а не линий
            {
                // проверка не заходит ли полученная точка за границы отрезка 1
                if (p0.X < Math.Min(p11.X, p12.X))
                    return null;
                if (p0.X > Math.Max(p11.X, p12.X))
                    return null;
                if (p0.Y < Math.Min(p11.Y, p12.Y))
                    return null;
                if (p0.Y > Math.Max(p11.Y, p12.Y))
                    return null;

                // проверка не заходит ли полученная точка за границы отрезка 2
                if (p0.X < Math.Min(p21.X, p22.X))
                    return null;
                if (p0.X > Math.Max(p21.X, p22.X))
                    return null;
                if (p0.Y < Math.Min(p21.Y, p22.Y))
                    return null;
                if (p0.Y > Math.Max(p21.Y, p22.Y))
                    return null;
            }

            return p0;
        }
    }
}
