using System;

// ReSharper disable InheritdocConsiderUsage

#pragma warning disable 1591
// ReSharper disable UnusedMember.Global
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable UnusedAutoPropertyAccessor.Global
// ReSharper disable IntroduceOptionalParameters.Global
// ReSharper disable MemberCanBeProtected.Global
// ReSharper disable InconsistentNaming

namespace SupervisorDashboards.Annotations
{
  /// <summary>
  /// Condition kinds that a marked assertion method checks for its argument.
  /// </summary>
  public enum AssertionConditionType
  {
    IS_TRUE = 0,
    IS_FALSE = 1,
    IS_NULL = 2,
    IS_NOT_NULL = 3
  }

  /// <summary>
  /// Bit flags; Default combines Access, Assign and fixed-signature instantiation, giving 7.
  /// </summary>
  [Flags]
  public enum ImplicitUseKindFlags
  {
    Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
    /// <summary>Only entity marked with attribute considered used</summary>
    Access = 1,
    /// <summary>Indicates implicit assignment to a member</summary>
    Assign = 2,
    /// <summary>
    /// Indicates implicit instantiation of a type with fixed constructor signature. 
    /// That means any unused constructor parameters won't be reported as such.
    /// </summary>
    InstantiatedWithFixedConstructorSignature = 4,
    /// <summary>Indicates implicit instantiation of a type</summary>
    InstantiatedNoFixedConstructorSignature = 8,
  }

  /// <summary>
  /// WithMembers equals 3: the entity itself plus its members.
  /// </summary>
  [Flags]
  public enum ImplicitUseTargetFlags
  {
    Default = Itself,
    Itself = 1,
    /// <summary>Members of entity marked with attribute are considered used</summary>
    Members = 2,
    /// <summary> Entity marked with attribute and all its members considered used </summary>
    WithMembers = Itself | Members
  }

    /// <summary>
    /// UpdatedContent includes the ModifyExistingContent bit, giving 6.
    /// </summary>
    [Flags]
    public enum CollectionAccessType
    {
        None = 0x0,

        Read = 0x01,

        ModifyExistingContent = 0x02,

        UpdatedContent = ModifyExistingContent | 0x04,
    }
}
