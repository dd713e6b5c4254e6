/*
 * Reply message with two scalar fields, a ulong Roleid (field 1) and an int Result (field 2),
 * encoded and decoded through the protobuf runtime. A zero value counts as unset, as in proto3: it
 * is left out of WriteTo, CalculateSize and the hash, and MergeFrom from another instance copies
 * only non-zero fields. Clone copies both values through the copy constructor.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace WARDROBE {

  /// <summary>
  ///保存换装列表返回结果
  /// </summary>
  public sealed class ResSaveWardrobe : pb::IMessage<ResSaveWardrobe> {
    private static readonly pb::MessageParser<ResSaveWardrobe> _parser = new pb::MessageParser<ResSaveWardrobe>(() => new ResSaveWardrobe());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ResSaveWardrobe() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ResSaveWardrobe(ResSaveWardrobe other) : this() {
      roleid_ = other.roleid_;
      result_ = other.result_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ResSaveWardrobe> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 5 in the wardrobe file descriptor's message list, the entry right after
      // ReqSaveWardrobe at index 4.
      get { return global::WARDROBE.WardrobeReflection.Descriptor.MessageTypes[5]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ResSaveWardrobe Clone() {
      return new ResSaveWardrobe(this);
    }

    /// <summary>Field number for the "roleid" field.</summary>
    public const int RoleidFieldNumber = 1;
    private ulong roleid_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong Roleid {
      get { return roleid_; }
      set {
        roleid_ = value;
      }
    }

    /// <summary>Field number for the "result" field.</summary>
    public const int ResultFieldNumber = 2;
    private int result_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ResSaveWardrobe);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ResSaveWardrobe other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Plain value comparison, so a field explicitly set to zero and one never set are equal.
      if (Roleid != other.Roleid) return false;
      if (Result != other.Result) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Zero fields leave the hash untouched; with Roleid 0 and Result 0 the hash stays 1.
      if (Roleid != 0UL) hash ^= Roleid.GetHashCode();
      if (Result != 0) hash ^= Result.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Roleid != 0UL) {
        // Tag 8 is field 1 with wire type 0 (varint): (1 << 3) | 0 = 8.
        output.WriteRawTag(8);
        output.WriteUInt64(Roleid);
      }
      if (Result != 0) {
        // Tag 16 is field 2 with wire type 0 (varint): (2 << 3) | 0 = 16.
        output.WriteRawTag(16);
        output.WriteInt32(Result);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Roleid != 0UL) {
        // One tag byte plus the varint length, from 1 byte for values below 128 up to 10 bytes for
        // the largest ulong.
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Roleid);
      }
      if (Result != 0) {
        // A negative Int32 is encoded as a 10-byte varint, so a Result of -1 adds 11 bytes here.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Result);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ResSaveWardrobe other) {
      if (other == null) {
        return;
      }
      // Only non-zero values overwrite, so merging a message whose Result is 0 cannot reset a
      // Result already set here.
      if (other.Roleid != 0UL) {
        Roleid = other.Roleid;
      }
      if (other.Result != 0) {
        Result = other.Result;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and dropped rather than kept.
            input.SkipLastField();
            break;
          case 8: {
            // When a field appears twice in the input, the last value read wins.
            Roleid = input.ReadUInt64();
            break;
          }
          case 16: {
            Result = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

}

#endregion Designer generated code
