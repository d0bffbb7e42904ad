using System;
using System.Runtime.CompilerServices;

namespace A
{
    internal struct XE
    {
        public double qt;

        public double qu;

        public XE(double a)
        {
            this.qt = a;
            this.qu = WO.dao(13824);
        }

        public XE(double a, double b)
        {
            this.qt = a;
            this.qu = b;
        }

        [SpecialName]
        public static XE AB(XE a, XE b)
        {
            return new XE(a.qt * b.qt - a.qu * b.qu, a.qu * b.qt + a.qt * b.qu);
        }

        [SpecialName]
        public static XE CB(XE a, XE b)
        {
            return new XE(a.qt + b.qt, a.qu + b.qu);
        }

        [SpecialName]
        public static XE DB(XE a, XE b)
        {
            return new XE(a.qt - b.qt, a.qu - b.qu);
        }

        [SpecialName]
        public static XE AB(XE a)
        {
            return new XE(-a.qt, -a.qu);
        }

        [SpecialName]
        public static XE AB(double a)
        {
            return new XE(a, WO.dao(13816));
        }

        public XE EB()
        {
            double magnitude = Math.Exp(this.qt);
            return new XE(magnitude * Math.Cos(this.qu), magnitude * Math.Sin(this.qu));
        }

        public double AB()
        {
            return this.qt * this.qt - this.qu * this.qu;
        }

        public double CB()
        {
            return this.qt * this.qt + this.qu * this.qu;
        }

        public override string ToString()
        {
            return string.Format(VO.AB(12954), this.qt, this.qu);
        }
    }
}
