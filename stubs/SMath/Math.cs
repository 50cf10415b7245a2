// Stand-in for SMath Studio's SMath.Math namespace: the worksheet's definitions and numeric evaluation
// of number literals, texts, matrices and calls of functions defined in the worksheet. Not SMath Studio's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SMath.Manager;
using SMath.Math.Numeric;

namespace SMath.Math
{
    public class Store : IEnumerable<Definition>
    {
        private readonly List<Definition> definitions = new List<Definition>();

        public void Add(Definition definition) => definitions.Add(definition);

        public IEnumerator<Definition> GetEnumerator() => definitions.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public static class Computation
    {
        // A number literal, a quoted text, mat(elements by rows, rows, cols), or a call of a function
        // defined in the Store, its arguments computed first.
        public static TNumber NumericCalculation(Entry value, Store context)
        {
            if (value.Type == TermType.Text)
                return new TNumber(new TDouble(value.Text));
            if (value.Type == TermType.Operand)
            {
                var number = new TDouble(value.Text);
                if (double.IsNaN(number.ToDouble()) && value.Text != "NaN")
                    throw new Exception(value.Text + " not defined.");
                return new TNumber(number);
            }
            var args = value.Items.Select(item => NumericCalculation(item, context)).ToArray();
            if (value.Text == "mat")
            {
                int rows = (int)args[args.Length - 2].obj.ToDouble(), cols = (int)args[args.Length - 1].obj.ToDouble();
                var unit = new TNumber[rows, cols];
                for (int i = 0; i < rows * cols; i++)
                    unit[i / cols, i % cols] = args[i];
                return new TNumber(new TMatrix(unit));
            }
            var definition = context.FirstOrDefault(d => d.IsFunction && d.Name == value.Text);
            if (definition == null)
                throw new Exception(value.Text + " not defined.");
            return definition.Body(args);
        }

        // SMath's symbolic preprocessing: nothing to do here.
        public static void Preprocessing(Entry value, Store context) { }
    }
}
