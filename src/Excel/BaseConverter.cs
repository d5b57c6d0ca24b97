/*
 * Keeps an ordered list of pairs linking two enum-like value types, filled through Add and
 * enumerable as tuples. ToGeneric and ToSpecific look up the first pair whose one side matches and
 * return its other side. When nothing matches and the constructor was given a default, both fall
 * back to the first stored pair whose generic side equals that default. If there is no default, or
 * no pair holds it, they throw ArgumentOutOfRangeException. The default pair is looked up at call
 * time, so it must still be added with Add.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Board.Reporting.Excel
{
    internal sealed class BaseConverter<TGeneric, TSpecific> : IEnumerable<Tuple<TGeneric, TSpecific>>
        where TGeneric : struct, IConvertible
        where TSpecific : struct, IConvertible
    {
        /// <summary>
        /// Needed because default(TGeneric) is itself a valid value, so an unset default can't be
        /// told apart by value alone.
        /// </summary>
        private bool _hasDefault;
        private TGeneric _default;
        private TGeneric Default
        {
            get
            {
                return _default;
            }

            set
            {
                _hasDefault = true;
                _default = value;
            }
        }

        private readonly List<Tuple<TGeneric, TSpecific>> _converters = new List<Tuple<TGeneric, TSpecific>>(); 

        internal BaseConverter()
        {
        }

        internal BaseConverter(TGeneric defaultConvert)
        {
            Default = defaultConvert;
        }

        public void Add(TGeneric generic, TSpecific specific)
        {
            _converters.Add(new Tuple<TGeneric, TSpecific>(generic, specific));
        }

        public TGeneric ToGeneric(TSpecific specific)
        {
            // The first matching pair wins; a later pair with the same specific value is never
            // returned.
            var tuple = _converters.FirstOrDefault(pair => pair.Item2.Equals(specific)) ?? GetDefault();

            if (tuple == null)
            {
                throw new ArgumentOutOfRangeException();
            }

            return tuple.Item1;
        }

        public TSpecific ToSpecific(TGeneric generic)
        {
            var tuple = _converters.FirstOrDefault(pair => pair.Item1.Equals(generic)) ?? GetDefault();

            if (tuple == null)
            {
                throw new ArgumentOutOfRangeException();
            }

            return tuple.Item2;
        }

        /// <summary>
        /// Returns null when no default was set or no pair has the default as its generic side,
        /// which makes both lookups throw.
        /// </summary>
        private Tuple<TGeneric, TSpecific> GetDefault()
        {
            if (_hasDefault)
            {
                return _converters.FirstOrDefault(pair => pair.Item1.Equals(Default));
            }

            return null;
        }

        public IEnumerator<Tuple<TGeneric, TSpecific>> GetEnumerator()
        {
            return _converters.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
