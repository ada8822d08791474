using AutoMapper;

namespace Zalvitec.ixleVan.Domain.Replication
{
   /// <summary>
   /// A member resolver as the maps here write them (a value from the source alone), on AutoMapper's IValueResolver.
   /// </summary>
   public abstract class ValueResolver<TSource, TDestMember> : IValueResolver<TSource, object, TDestMember>
   {
      protected abstract TDestMember ResolveCore(TSource source);

      public TDestMember Resolve(TSource source, object destination, TDestMember destMember, ResolutionContext context)
      {
         return ResolveCore(source);
      }
   }
}
