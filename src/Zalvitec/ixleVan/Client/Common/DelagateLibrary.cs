/*
 * General-purpose delegate types that return nothing and take from zero to four arguments; the
 * generic ones are typed by their parameters.
 */
namespace Zalvitec.ixleVan.Client.Common
{
    namespace DelegateLibrary
    {
        public delegate void EmptyDelegate();
        public delegate void SingleArgumentDelegate<T>(T t);
        public delegate void DoubleArgumentDelegate<T,U>(T t, U u);
        public delegate void TripleArgumentDelegate<T, U,V>(T t, U u, V v);
        public delegate void QuadArgumentDelegate<T, U, V, W>(T t, U u, V v, W w);

    }
}
