// Stand-in for the third-party NValidate library (not served by any package registry here):
// only the argument checks that 002 and 004 call, each throwing the matching ArgumentException on failure.
using System;
using System.Collections.Generic;

namespace NValidate.Framework
{
    public static class Demand
    {
        public static Demander<T> That<T>(T value, string name)
        {
            return new Demander<T>(value, name);
        }
    }

    public class Demander<T>
    {
        private readonly T m_value;
        private readonly string m_name;

        public Demander(T value, string name)
        {
            m_value = value;
            m_name = name;
        }

        public Demander<T> IsNotNull()
        {
            if (m_value == null)
                throw new ArgumentNullException(m_name);
            return this;
        }

        public Demander<T> IsNotNullOrEmpty()
        {
            IsNotNull();
            if (m_value is string && ((string)(object)m_value).Length == 0)
                throw new ArgumentException("The value must not be empty.", m_name);
            return this;
        }

        public Demander<T> IsEqualTo(T expected)
        {
            if (!EqualityComparer<T>.Default.Equals(m_value, expected))
                throw new ArgumentException("The value must be " + expected + ".", m_name);
            return this;
        }

        public Demander<T> IsTrue()
        {
            if (!(m_value is bool) || !(bool)(object)m_value)
                throw new ArgumentException("The condition must be true.", m_name);
            return this;
        }
    }
}
