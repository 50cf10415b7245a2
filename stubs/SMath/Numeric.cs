// Stand-in for SMath Studio's SMath.Math.Numeric namespace: numbers, texts and matrices. Not SMath Studio's code.
using System.Collections.Generic;
using System.Globalization;
using SMath.Manager;

namespace SMath.Math.Numeric
{
    public abstract class BaseNumber
    {
        public abstract double ToDouble();
        public abstract Term[] ToTerms();
    }

    public class TNumber
    {
        public BaseNumber obj;

        public TNumber(BaseNumber obj)
        {
            this.obj = obj;
        }

        public static implicit operator TNumber(double value) => new TNumber(new TDouble(value));

        // A matrix as it is, a number as the 1×1 matrix holding it.
        public static explicit operator TMatrix(TNumber number) => number.obj as TMatrix ?? new TMatrix(new[,] { { number } });
    }

    // A number, or a text when quoted.
    public class TDouble : BaseNumber
    {
        private readonly double value;
        public string Text { get; }

        public TDouble(double value)
        {
            this.value = value;
            Text = value.ToString("R", CultureInfo.InvariantCulture);
        }

        public TDouble(string text)
        {
            Text = text;
            value = double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var parsed) ? parsed : double.NaN;
        }

        public override double ToDouble() => value;

        public override Term[] ToTerms() => new[] { new Term(Text, Text.StartsWith("\"") ? TermType.Text : TermType.Operand, 0) };
    }

    public class TMatrix : BaseNumber
    {
        public TNumber[,] unit;

        public TMatrix(TNumber[,] unit)
        {
            this.unit = unit;
        }

        public override double ToDouble() => unit.Length == 1 ? unit[0, 0].obj.ToDouble() : double.NaN;

        // mat(elements by rows, rows, cols)
        public override Term[] ToTerms()
        {
            var terms = new List<Term>();
            foreach (var element in unit)
                terms.AddRange(element.obj.ToTerms());
            terms.Add(new Term(unit.GetLength(0).ToString(CultureInfo.InvariantCulture), TermType.Operand, 0));
            terms.Add(new Term(unit.GetLength(1).ToString(CultureInfo.InvariantCulture), TermType.Operand, 0));
            terms.Add(new Term("mat", TermType.Function, unit.Length + 2));
            return terms.ToArray();
        }
    }
}
