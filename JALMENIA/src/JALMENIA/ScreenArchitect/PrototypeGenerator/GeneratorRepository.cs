/*
 * Keeps an ordered list of generators that can be enumerated, counted, indexed, extended and
 * searched by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator
{
   public class GeneratorRepository : IEnumerable<AbstractGenerator>
   {
      private readonly List<AbstractGenerator> _generators;

      /// <summary>
      /// An explicit null argument yields an empty list. Otherwise the array is copied, so later
      /// changes to it are not seen.
      /// </summary>
      public GeneratorRepository(params AbstractGenerator[] generators)
      {
         if (generators != null)
         {
            this._generators = new List<AbstractGenerator>(generators);
         }
         else
         {
            this._generators = new List<AbstractGenerator>();
         }
      }

      #region IEnumerable<AbstractGenerator> Members
      IEnumerator<AbstractGenerator> IEnumerable<AbstractGenerator>.GetEnumerator()
      {
			return _generators.GetEnumerator();
      }

      public IEnumerator GetEnumerator()
      {
			return _generators.GetEnumerator();
      }
      #endregion

      #region Count
      public int Count
      {
         get
         {
            return this._generators.Count;
         }
      }
      #endregion

      #region this[index]
      /// <summary>
      /// An index out of range throws, as it does for List.
      /// </summary>
      public AbstractGenerator this[int index]
      {
         get
         {
            return this._generators[index];
         }
      }
      #endregion

      #region AddGenerator(generator)
      /// <summary>
      /// There is no duplicate check, so adding a generator twice makes it appear twice in
      /// enumeration and in Count.
      /// </summary>
      public void AddGenerator(AbstractGenerator generator)
      {
         this._generators.Add(generator);
      }
      #endregion

      #region Contains(generatorName)
      /// <summary>
      /// Names are matched ignoring case under invariant rules, so "html" finds a generator named
      /// "HTML".
      /// </summary>
      public bool Contains(string generatorName)
      {
         return this._generators.Exists(
            delegate(AbstractGenerator gen)
               {
                  return gen.Name.Equals(generatorName, StringComparison.InvariantCultureIgnoreCase);
               }
            );
      }
      #endregion
   }
}
