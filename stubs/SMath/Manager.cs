// Stand-in for SMath Studio's SMath.Manager namespace: terms, entries, term descriptions,
// settings and the contract by which the host calls a plug-in. Not SMath Studio's code.
using System;
using System.Collections.Generic;
using SMath.Math;
using SMath.Math.Numeric;

namespace SMath.Manager
{
    public enum TermType { Operand, Function, Operator, Text }

    [Flags]
    public enum ArgumentSections
    {
        Normal = 1, Hide = 2, Typed = 4, String = 8, ColumnVector = 16, Spaced = 32, ExpressionDependancy = 64,
        VariableDependancy = 128, ValueOnly = 256, Variable = 512, List = 1024, Matrix = 2048, Custom = 4096, RealNumber = 8192
    }

    public enum FunctionSections { None, Unknown, Default, Function }

    public class Term
    {
        public string Text { get; }
        public TermType Type { get; }
        public int ArgsCount { get; }

        public Term(string text, TermType type, int argsCount)
        {
            Text = text;
            Type = type;
            ArgsCount = argsCount;
        }

        public override string ToString() => Text;
    }

    // A node of an expression: a term with its arguments as Items.
    public class Entry
    {
        public string Text { get; }
        public TermType Type { get; }
        public Entry[] Items { get; set; }
        public int ArgsCount => Items.Length;

        public Entry(string text) : this(text, text.StartsWith("\"") ? TermType.Text : TermType.Operand, new Entry[0]) { }

        private Entry(string text, TermType type, Entry[] items)
        {
            Text = text;
            Type = type;
            Items = items;
        }

        public Term ToTerm() => new Term(Text, Type, ArgsCount);

        public override string ToString() => Text;

        // Builds the tree from terms in reverse Polish order: a term takes the ArgsCount entries before it as Items.
        public static Entry Create(Term[] terms)
        {
            var stack = new Stack<Entry>();
            foreach (var term in terms)
            {
                var items = new Entry[term.ArgsCount];
                for (int i = items.Length - 1; i >= 0; i--)
                    items[i] = stack.Pop();
                stack.Push(new Entry(term.Text, term.Type, items));
            }
            return stack.Pop();
        }
    }

    public class ArgumentInfo
    {
        /// <summary>
        /// Keeps nothing of its arguments in this stub.
        /// </summary>
        public ArgumentInfo(ArgumentSections sections, bool hidden = false) { }
    }

    public class TermInfo
    {
        public string Text { get; }
        public string Description { get; }
        public ArgumentInfo[] Arguments { get; }

        /// <summary>
        /// This stub keeps only the text, description and arguments. Type, sections and the
        /// evaluation flag are dropped, unlike SMath Studio.
        /// </summary>
        public TermInfo(string text, TermType type, string description, FunctionSections sections, bool canBeEvaluated, ArgumentInfo[] arguments)
        {
            Text = text;
            Description = description;
            Arguments = arguments;
        }
    }

    // Texts are stored as written.
    public static class TermsConverter
    {
        public static string DecodeText(string text) => text;
        public static string EncodeText(string text) => text;
    }

    public class SessionOptions
    {
        /// <summary>
        /// This stub always gives "ENG", whereas in SMath Studio the value follows the session's
        /// interface language.
        /// </summary>
        public string Lang3Letter => "ENG";
    }

    public class AppSettings
    {
        public static void Load(out SessionOptions options) => options = new SessionOptions();
    }

    // A worksheet definition; a function's body is a .NET delegate standing in for SMath's expression engine.
    public class Definition
    {
        private readonly string[] arguments;
        internal Func<TNumber[], TNumber> Body { get; }
        public string Name { get; }
        public bool IsFunction => arguments.Length > 0;

        public Definition(string name, string[] arguments, Func<TNumber[], TNumber> body)
        {
            Name = name;
            this.arguments = arguments;
            Body = body;
        }

        // The function's left side, e.g. D(t,y).
        public Entry ToEntry()
        {
            var terms = new List<Term>();
            foreach (var argument in arguments)
                terms.Add(new Term(argument, TermType.Operand, 0));
            terms.Add(new Term(Name, TermType.Function, arguments.Length));
            return Entry.Create(terms.ToArray());
        }
    }

    public interface IPluginHandleEvaluation
    {
        TermInfo[] TermsHandled { get; }
        bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result);
        bool TryEvaluateExpression(Entry value, Store context, ref Entry result);
    }
}
