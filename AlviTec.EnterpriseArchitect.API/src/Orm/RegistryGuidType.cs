using System;
using System.Data;
using System.Data.Common;
using log4net;
using NHibernate.Engine;
using NHibernate;
using NHibernate.SqlTypes;
using NHibernate.UserTypes;

namespace AlviTec.EnterpriseArchitect.API.Orm
{

  /// <summary>
  /// Maps a Guid property onto a single string column, so GUIDs are stored as text. Null, empty or
  /// unparseable column values all read back as Guid.Empty rather than null, and null values write
  /// as Guid.Empty.
  /// </summary>
  public class RegistryGuidType : IUserType
  {
    #region Logging

    private static readonly ILog Logger = LogManager.GetLogger(typeof(RegistryGuidType));

    #endregion

    #region IUserType Members

    /// <summary>
    /// Reconstruct an object from the cacheable representation. At the very least this
    /// method should perform a deep copy if the type is mutable. (optional operation)
    /// </summary>
    /// <param name="cached">the object to be cached</param>
    /// <param name="owner">the owner of the cached object</param>
    /// <returns></returns>
    public Object Assemble(Object cached, Object owner)
    {
      // Guid is an immutable value type, so the cached form can be the value itself.
      return cached;
    }

    /// <summary>
    /// Return a deep copy of the persistent state, stopping at entities and at collections. It is not necessary to copy immutable objects, or null values, in which case it is safe to simply return the argument.
    /// </summary>
    /// <param name="value">the object to be cloned, which may be null</param>
    /// <returns>a copy of the object</returns>
    public Object DeepCopy(Object value)
    {
      // No copy is needed because a Guid cannot be changed in place.
      return value;
    }

    /// <summary>
    /// Transform the object into its cacheable representation. At the very least this
    /// method should perform a deep copy if the type is mutable. That may not be enough
    /// for some implementations, however; for example, associations must be 
    /// cached as identifier values. (optional operation)
    /// </summary>
    /// <param name="value">the object to be cached</param>
    /// <returns>a cachable representation of the object</returns>
    public Object Disassemble(Object value)
    {
      return value;
    }

    /// <summary>
    /// Compare x and y for persistent equality (equality of persistent state)
    /// </summary>
    public new Boolean Equals(Object x, Object y)
    {
      // Two nulls count as equal, and a null never equals a non-null value.
      if (x == null && y == null)
      {
        return true;
      }
      if (x == null || y == null)
      {
        return false;
      }

      // Throws InvalidCastException if x is not a Guid. A y that is a Guid with the same value
      // compares equal, and a y of any other type compares unequal.
      return ((Guid)x).Equals(y);
    }

    /// <summary>
    /// Get a hashcode for the instance, consistent with persistence "equality"
    /// </summary>
    public Int32 GetHashCode(Object x)
    {
      // Throws on null because unboxing null to a Guid fails, so callers must not pass null here.
      return ((Guid)x).GetHashCode();
    }

    /// <summary>
    /// Are objects of this type mutable?
    /// </summary>
    /// <value></value>
    public Boolean IsMutable
    {
      get
      {
        // Reporting the type as immutable lets NHibernate skip DeepCopy snapshots when it checks
        // for dirty values.
        return false;
      }
    }

    /// <summary>
    /// Retrieve an instance of the mapped class from a IDataReader.   Implementors
    /// should handle possibility of null values.
    /// </summary>
    /// <param name="rs">IDataReader</param>
    /// <param name="names">the column names</param>
    /// <param name="owner">the containing entity</param>
    /// <returns></returns>
    public Object NullSafeGet(DbDataReader rs, String[] names, ISessionImplementor session, Object owner)
    {
      // Uses only the first column name. A non-string column value, such as DBNull, becomes null
      // here and falls through to Guid.Empty.
      var str = rs[names[0]] as String;

      // A missing value reads as Guid.Empty rather than null, so entities never see a null Guid
      // from this type.
      if (String.IsNullOrEmpty(str))
      {
        return Guid.Empty;
      }

      try
      {
        // The Guid constructor accepts the usual text layouts, for example with or without braces.
        // Anything else throws and is handled below.
        return new Guid(str);
      }
      catch (Exception e)
      {
        // A malformed value is logged and swallowed so that one bad row does not stop the whole
        // load.
        if (Logger.IsErrorEnabled)
        {
          Logger.Error(
            String.Format(
              "Exception occured while trying to parse guide value: {0} for column: {1} - message was: {2}", str,
              names[0], e.Message), e);
        }
      }

      // Reached only after a parse failure.
      return Guid.Empty;
    }

    /// <summary>
    /// Write an instance of the mapped class to a IDbCommand, skipping the specified
    /// index.  Implementors should handle possibility of null values.   
    /// A multi-column type should be written to parameters
    /// starting from index.
    /// </summary>
    public void NullSafeSet(DbCommand cmd, Object value, Int32 index, ISessionImplementor session)
    {
      // Null is written as the formatted empty Guid, so a null value never reaches the column.
      if (value == null)
      {
        value = Guid.Empty;
      }

      // GuidUtility decides the stored text layout, and it must stay readable by the Guid
      // constructor used in NullSafeGet.
      String formatAsRegistryGuid = GuidUtility.FormatAsRegistryGuid((Guid)value);

      // This type maps a single column, so only the parameter at index is written.
      var dbParameter = (IDbDataParameter)cmd.Parameters[index];
      dbParameter.Value = formatAsRegistryGuid;
    }

    /// <summary>
    /// During merge, replace the existing (<tt>target</tt>) value in the entity
    /// we
    /// are merging to with a new (<tt>original</tt>) value from the detached
    /// entity we are merging.  For immutable objects, or null values, it is safe to
    /// simply return the first parameter.  For mutable objects, it is safe to return
    /// a copy of the first parameter.  However, since composite user types often define
    /// component values, it might make sense to recursively replace component values
    /// in the target object.
    /// </summary>
    /// <param name="original">the value from the detached entity being merged</param>
    /// <param name="target">the value in the managed entity</param>
    /// <param name="owner">the managed entity</param>
    /// <returns>the value to be merged</returns>
    public Object Replace(Object original, Object target, Object owner)
    {
      // Returns original, so merging a detached entity takes the detached entity's value.
      return original;
    }

    /// <summary>
    /// The type returned by NullSafeGet()
    /// </summary>
    public Type ReturnedType
    {
      get
      {
        return typeof(Guid);
      }
    }

    /// <summary>
    /// The SQL types for the columns mapped by this type.
    /// </summary>
    public SqlType[] SqlTypes
    {
      get
      {
        // A single string column matches the text layout written by NullSafeSet.
        return new[]
          {
            new SqlType(System.Data.DbType.String)
          };
      }
    }

    #endregion
  }

}
