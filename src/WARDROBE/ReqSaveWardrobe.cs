/*
 * Request message carrying one nested COMMON.Surface as field 1, read and written through the
 * protobuf runtime: Parser creates instances for decoding, WriteTo and CalculateSize encode, and
 * the two MergeFrom overloads fold in another instance or raw input. Because the field is a
 * message, an unset value is null rather than a default, and every method checks for null before
 * using it.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace WARDROBE {

  /// <summary>
  ///保存换装列表
  /// </summary>
  public sealed class ReqSaveWardrobe : pb::IMessage<ReqSaveWardrobe> {
    private static readonly pb::MessageParser<ReqSaveWardrobe> _parser = new pb::MessageParser<ReqSaveWardrobe>(() => new ReqSaveWardrobe());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ReqSaveWardrobe() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ReqSaveWardrobe(ReqSaveWardrobe other) : this() {
      // Clones the nested message, so later edits to the copy's RoleInfo do not reach other; a
      // null source stays null.
      RoleInfo = other.roleInfo_ != null ? other.RoleInfo.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ReqSaveWardrobe> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position 4 in the message list of the wardrobe file descriptor, i.e. the fifth message
      // declared there.
      get { return global::WARDROBE.WardrobeReflection.Descriptor.MessageTypes[4]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ReqSaveWardrobe Clone() {
      return new ReqSaveWardrobe(this);
    }

    /// <summary>Field number for the "role_info" field.</summary>
    public const int RoleInfoFieldNumber = 1;
    private global::COMMON.Surface roleInfo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::COMMON.Surface RoleInfo {
      get { return roleInfo_; }
      set {
        roleInfo_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ReqSaveWardrobe);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ReqSaveWardrobe other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals covers the null cases: two nulls are equal, one null is not, otherwise
      // Surface's own Equals compares contents.
      if (!object.Equals(RoleInfo, other.RoleInfo)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // An unset field leaves the hash at 1, consistent with Equals treating two null RoleInfo
      // values as equal.
      if (roleInfo_ != null) hash ^= RoleInfo.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (roleInfo_ != null) {
        // Tag 10 is field 1 with wire type 2 (length-delimited): (1 << 3) | 2 = 10; WriteMessage
        // adds the length prefix before the body.
        output.WriteRawTag(10);
        output.WriteMessage(RoleInfo);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (roleInfo_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RoleInfo);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ReqSaveWardrobe other) {
      if (other == null) {
        return;
      }
      // A set RoleInfo in other is merged field by field into the existing Surface instead of
      // replacing it; a null one in other leaves this side untouched.
      if (other.roleInfo_ != null) {
        if (roleInfo_ == null) {
          roleInfo_ = new global::COMMON.Surface();
        }
        RoleInfo.MergeFrom(other.RoleInfo);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown fields are skipped and not stored, so they are absent when this message is
            // encoded again.
            input.SkipLastField();
            break;
          case 10: {
            // If tag 10 occurs more than once, every occurrence merges into the same Surface
            // instance.
            if (roleInfo_ == null) {
              roleInfo_ = new global::COMMON.Surface();
            }
            input.ReadMessage(roleInfo_);
            break;
          }
        }
      }
    }
  }

}

#endregion Designer generated code
