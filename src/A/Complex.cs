using System;
using System.Runtime.CompilerServices;

namespace A
{
    internal struct Complex
    {
        public double Real;

        public double Imaginary;

        public Complex(double a)
        {
            this.Real = a;
            this.Imaginary = WO.dao(13824);
        }

        public Complex(double a, double b)
        {
            this.Real = a;
            this.Imaginary = b;
        }

        [SpecialName]
        public static Complex Multiply(Complex a, Complex b)
        {
            return new Complex(a.Real * b.Real - a.Imaginary * b.Imaginary, a.Imaginary * b.Real + a.Real * b.Imaginary);
        }

        [SpecialName]
        public static Complex Add(Complex a, Complex b)
        {
            return new Complex(a.Real + b.Real, a.Imaginary + b.Imaginary);
        }

        [SpecialName]
        public static Complex Subtract(Complex a, Complex b)
        {
            return new Complex(a.Real - b.Real, a.Imaginary - b.Imaginary);
        }

        [SpecialName]
        public static Complex Negate(Complex a)
        {
            return new Complex(-a.Real, -a.Imaginary);
        }

        [SpecialName]
        public static Complex FromReal(double a)
        {
            return new Complex(a, WO.dao(13816));
        }

        public Complex Exp()
        {
            double magnitude = Math.Exp(this.Real);
            return new Complex(magnitude * Math.Cos(this.Imaginary), magnitude * Math.Sin(this.Imaginary));
        }

        public double RealOfSquare()
        {
            return this.Real * this.Real - this.Imaginary * this.Imaginary;
        }

        public double SquaredMagnitude()
        {
            return this.Real * this.Real + this.Imaginary * this.Imaginary;
        }

        public override string ToString()
        {
            return string.Format(VO.AB(12954), this.Real, this.Imaginary);
        }
    }
}
