/*
 * Defines five protobuf message types: SaveBottle, AllBottle, AllBottleProgress, SaveBook and
 * Topic. Each type holds its fields, copies itself through Clone, compares by value, and converts
 * to and from the protobuf binary format. WriteTo emits only fields that differ from their default
 * (zero or an empty list), and CalculateSize repeats the same conditions to predict the byte
 * count, so the two must change together. MergeFrom(CodedInputStream) reads wire tags in a loop
 * and skips any it does not handle. AllBottleProgress nests BottleProgress messages read through
 * that type's parser, and every type takes its descriptor by index from RoleReflection.Descriptor.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace ROLE {

  #region Messages
  /// <summary>
  ///瓶子
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class SaveBottle : pb::IMessage<SaveBottle> {
    /// <summary>
    /// One shared parser for the whole program; its factory makes an empty SaveBottle, and parsing
    /// fills that instance through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<SaveBottle> _parser = new pb::MessageParser<SaveBottle>(() => new SaveBottle());
    public static pb::MessageParser<SaveBottle> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Takes entry 15 of the message types in the file descriptor held by RoleReflection; this
      // index ties the class to that position, so it must match where SaveBottle sits in that
      // descriptor.
      get { return global::ROLE.RoleReflection.Descriptor.MessageTypes[15]; }
    }

    /// <summary>
    /// The explicit interface member returns the same static descriptor, so reflection through
    /// IMessage sees the same descriptor as the static property.
    /// </summary>
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SaveBottle() {
    }

    /// <summary>
    /// All seven fields are value types, so plain assignment gives a full, independent copy that
    /// shares no state with other.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SaveBottle(SaveBottle other) : this() {
      bottleId_ = other.bottleId_;
      roleId_ = other.roleId_;
      awardType_ = other.awardType_;
      awardId_ = other.awardId_;
      awardNum_ = other.awardNum_;
      cd_ = other.cd_;
      repeateStar_ = other.repeateStar_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SaveBottle Clone() {
      // Delegates to the copy constructor, so any field added to the class must also be copied
      // there or Clone will drop it.
      return new SaveBottle(this);
    }

    /// <summary>Field number for the "bottleId" field.</summary>
    public const int BottleIdFieldNumber = 1;
    /// <summary>
    /// Field 1 goes on the wire as tag 8, which is (1 &lt;&lt; 3) | 0: field number shifted left
    /// three bits with wire type 0, varint.
    /// </summary>
    private uint bottleId_;
    /// <summary>
    /// 瓶子id
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint BottleId {
      get { return bottleId_; }
      set {
        bottleId_ = value;
      }
    }

    /// <summary>Field number for the "roleId" field.</summary>
    public const int RoleIdFieldNumber = 2;
    /// <summary>
    /// A 64-bit unsigned value, written with WriteUInt64 under tag 16, which is (2 &lt;&lt; 3) | 0.
    /// </summary>
    private ulong roleId_;
    /// <summary>
    /// 角色id
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong RoleId {
      get { return roleId_; }
      set {
        roleId_ = value;
      }
    }

    /// <summary>Field number for the "awardType" field.</summary>
    public const int AwardTypeFieldNumber = 3;
    /// <summary>
    /// A signed int32 under tag 24. A negative value is written as a sign-extended varint of ten
    /// bytes, and CalculateSize counts this through ComputeInt32Size.
    /// </summary>
    private int awardType_;
    /// <summary>
    /// 奖励类型
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AwardType {
      get { return awardType_; }
      set {
        awardType_ = value;
      }
    }

    /// <summary>Field number for the "awardId" field.</summary>
    public const int AwardIdFieldNumber = 4;
    private int awardId_;
    /// <summary>
    /// 奖励id
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AwardId {
      get { return awardId_; }
      set {
        awardId_ = value;
      }
    }

    /// <summary>Field number for the "awardNum" field.</summary>
    public const int AwardNumFieldNumber = 5;
    private int awardNum_;
    /// <summary>
    /// 奖励数量
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AwardNum {
      get { return awardNum_; }
      set {
        awardNum_ = value;
      }
    }

    /// <summary>Field number for the "cd" field.</summary>
    public const int CdFieldNumber = 6;
    private int cd_;
    /// <summary>
    /// 冷却时间
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Cd {
      get { return cd_; }
      set {
        cd_ = value;
      }
    }

    /// <summary>Field number for the "repeateStar" field.</summary>
    public const int RepeateStarFieldNumber = 7;
    private int repeateStar_;
    /// <summary>
    /// 重复弹出星星数量
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RepeateStar {
      get { return repeateStar_; }
      set {
        repeateStar_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast yields null for anything that is not a SaveBottle, and the typed overload then
      // returns false.
      return Equals(other as SaveBottle);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SaveBottle other) {
      // A null argument is never equal, and the same reference is equal without comparing any
      // fields.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares every field; the first mismatch returns false, so two messages are equal only
      // when all seven values match.
      if (BottleId != other.BottleId) return false;
      if (RoleId != other.RoleId) return false;
      if (AwardType != other.AwardType) return false;
      if (AwardId != other.AwardId) return false;
      if (AwardNum != other.AwardNum) return false;
      if (Cd != other.Cd) return false;
      if (RepeateStar != other.RepeateStar) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-zero field, so equal messages get equal
      // hashes. Example: BottleId 3 with every other field zero gives 1 ^ 3 = 2.
      int hash = 1;
      if (BottleId != 0) hash ^= BottleId.GetHashCode();
      if (RoleId != 0UL) hash ^= RoleId.GetHashCode();
      if (AwardType != 0) hash ^= AwardType.GetHashCode();
      if (AwardId != 0) hash ^= AwardId.GetHashCode();
      if (AwardNum != 0) hash ^= AwardNum.GetHashCode();
      if (Cd != 0) hash ^= Cd.GetHashCode();
      if (RepeateStar != 0) hash ^= RepeateStar.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // JsonFormatter.ToDiagnosticString renders the message as JSON text, which the
      // DebuggerDisplay attribute on the class also shows.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each field is written only when it is non-zero. A reader that finds no tag for a field
      // keeps the zero it started with, so leaving the field out loses nothing.
      if (BottleId != 0) {
        output.WriteRawTag(8);
        output.WriteUInt32(BottleId);
      }
      if (RoleId != 0UL) {
        // Tags rise by 8 for each field number because the field number sits above the three
        // wire-type bits: 16, 24, 32, 40, 48 and 56 are fields 2 to 7 as varints.
        output.WriteRawTag(16);
        output.WriteUInt64(RoleId);
      }
      if (AwardType != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(AwardType);
      }
      if (AwardId != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(AwardId);
      }
      if (AwardNum != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(AwardNum);
      }
      if (Cd != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(Cd);
      }
      if (RepeateStar != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(RepeateStar);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each field that is present costs one tag byte plus the length of its varint; all seven
      // tags are below 128, so one byte holds each tag. Example: BottleId 300 needs two 7-bit
      // groups, so it adds 1 + 2 = 3 bytes.
      int size = 0;
      if (BottleId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(BottleId);
      }
      if (RoleId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(RoleId);
      }
      if (AwardType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AwardType);
      }
      if (AwardId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AwardId);
      }
      if (AwardNum != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AwardNum);
      }
      if (Cd != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Cd);
      }
      if (RepeateStar != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RepeateStar);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SaveBottle other) {
      // Merging from null does nothing.
      if (other == null) {
        return;
      }
      // Only non-zero fields of other overwrite this message, so a zero in other can never clear a
      // value already set here.
      if (other.BottleId != 0) {
        BottleId = other.BottleId;
      }
      if (other.RoleId != 0UL) {
        RoleId = other.RoleId;
      }
      if (other.AwardType != 0) {
        AwardType = other.AwardType;
      }
      if (other.AwardId != 0) {
        AwardId = other.AwardId;
      }
      if (other.AwardNum != 0) {
        AwardNum = other.AwardNum;
      }
      if (other.Cd != 0) {
        Cd = other.Cd;
      }
      if (other.RepeateStar != 0) {
        RepeateStar = other.RepeateStar;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop. If the same field appears
      // twice, the later value overwrites the earlier one, so the last value read wins.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Tags not listed below are skipped, not rejected. This covers unknown field numbers
            // and also known fields sent with another wire type, such as field 1 as tag 10.
            input.SkipLastField();
            break;
          case 8: {
            BottleId = input.ReadUInt32();
            break;
          }
          case 16: {
            RoleId = input.ReadUInt64();
            break;
          }
          case 24: {
            AwardType = input.ReadInt32();
            break;
          }
          case 32: {
            AwardId = input.ReadInt32();
            break;
          }
          case 40: {
            AwardNum = input.ReadInt32();
            break;
          }
          case 48: {
            Cd = input.ReadInt32();
            break;
          }
          case 56: {
            RepeateStar = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  ///所有的瓶子
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class AllBottle : pb::IMessage<AllBottle> {
    /// <summary>
    /// Shared parser that builds an empty AllBottle and fills it through
    /// MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<AllBottle> _parser = new pb::MessageParser<AllBottle>(() => new AllBottle());
    public static pb::MessageParser<AllBottle> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Entry 16 of RoleReflection's message types; the index must match AllBottle's position
      // there.
      get { return global::ROLE.RoleReflection.Descriptor.MessageTypes[16]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AllBottle() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AllBottle(AllBottle other) : this() {
      // RepeatedField.Clone gives a new list, so ids later added to or removed from the clone do
      // not change the original.
      id_ = other.id_.Clone();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AllBottle Clone() {
      return new AllBottle(this);
    }

    /// <summary>Field number for the "id" field.</summary>
    public const int IdFieldNumber = 1;
    /// <summary>
    /// The codec tag 10 is field 1 with wire type 2, length-delimited. For uint32 values this means
    /// the whole list is written as one packed, length-prefixed run of varints.
    /// </summary>
    private static readonly pb::FieldCodec<uint> _repeated_id_codec
        = pb::FieldCodec.ForUInt32(10);
    /// <summary>
    /// The list is readonly and the Id property has no setter, so callers change the contents in
    /// place and can never replace the list itself.
    /// </summary>
    private readonly pbc::RepeatedField<uint> id_ = new pbc::RepeatedField<uint>();
    /// <summary>
    /// 瓶子id
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<uint> Id {
      get { return id_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as AllBottle);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AllBottle other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // RepeatedField.Equals compares element by element in order, so the same ids in a different
      // order are not equal.
      if(!id_.Equals(other.id_)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // The list's hash is mixed in even when the list is empty, unlike the scalar fields of the
      // other types, which count only when non-zero.
      hash ^= id_.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // An empty list writes nothing. Otherwise it writes tag 10, a byte length, and then each id
      // as a varint. Example: ids 1 and 2 become tag, length 2, 1, 2, which is four bytes.
      id_.WriteTo(output, _repeated_id_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // The codec counts the same tag, length prefix and varints that WriteTo emits, so the result
      // matches the bytes written.
      size += id_.CalculateSize(_repeated_id_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AllBottle other) {
      if (other == null) {
        return;
      }
      // Appends other's ids after the ones already held; duplicates are kept and the order is
      // preserved.
      id_.Add(other.id_);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            input.SkipLastField();
            break;
          // Tag 10 is the packed form and tag 8 the plain varint form of field 1. Both go to
          // AddEntriesFrom, so the reader accepts either encoding and appends the values.
          case 10:
          case 8: {
            id_.AddEntriesFrom(input, _repeated_id_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  ///所有的瓶子
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class AllBottleProgress : pb::IMessage<AllBottleProgress> {
    /// <summary>
    /// Shared parser that builds an empty AllBottleProgress and fills it through
    /// MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<AllBottleProgress> _parser = new pb::MessageParser<AllBottleProgress>(() => new AllBottleProgress());
    public static pb::MessageParser<AllBottleProgress> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Entry 17 of RoleReflection's message types; the index must match AllBottleProgress's
      // position there.
      get { return global::ROLE.RoleReflection.Descriptor.MessageTypes[17]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AllBottleProgress() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AllBottleProgress(AllBottleProgress other) : this() {
      // The progress list is cloned; the two int fields are value types and are simply assigned.
      progress_ = other.progress_.Clone();
      dayNum_ = other.dayNum_;
      cd_ = other.cd_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AllBottleProgress Clone() {
      return new AllBottleProgress(this);
    }

    /// <summary>Field number for the "progress" field.</summary>
    public const int ProgressFieldNumber = 1;
    /// <summary>
    /// Message entries cannot be packed, so each BottleProgress is written as its own record: tag
    /// 10, its byte length, then its body. On reading, BottleProgress.Parser builds each one.
    /// </summary>
    private static readonly pb::FieldCodec<global::ROLE.BottleProgress> _repeated_progress_codec
        = pb::FieldCodec.ForMessage(10, global::ROLE.BottleProgress.Parser);
    private readonly pbc::RepeatedField<global::ROLE.BottleProgress> progress_ = new pbc::RepeatedField<global::ROLE.BottleProgress>();
    /// <summary>
    /// 瓶子的进度
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::ROLE.BottleProgress> Progress {
      get { return progress_; }
    }

    /// <summary>Field number for the "dayNum" field.</summary>
    public const int DayNumFieldNumber = 2;
    /// <summary>
    /// DayNum is field 2, varint, tag 16.
    /// </summary>
    private int dayNum_;
    /// <summary>
    /// 始终第几天
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DayNum {
      get { return dayNum_; }
      set {
        dayNum_ = value;
      }
    }

    /// <summary>Field number for the "cd" field.</summary>
    public const int CdFieldNumber = 3;
    /// <summary>
    /// Cd is field 3, varint, tag 24.
    /// </summary>
    private int cd_;
    /// <summary>
    /// 明天开启的小瓶子cd
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Cd {
      get { return cd_; }
      set {
        cd_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as AllBottleProgress);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AllBottleProgress other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The list comparison relies on BottleProgress equality for each element, in order, before
      // the two ints are checked.
      if(!progress_.Equals(other.progress_)) return false;
      if (DayNum != other.DayNum) return false;
      if (Cd != other.Cd) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // The hash of the progress list is always included, and DayNum and Cd count only when they
      // are non-zero.
      hash ^= progress_.GetHashCode();
      if (DayNum != 0) hash ^= DayNum.GetHashCode();
      if (Cd != 0) hash ^= Cd.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Progress entries are written first, then the two ints, in rising field-number order; an
      // empty list contributes no bytes.
      progress_.WriteTo(output, _repeated_progress_codec);
      if (DayNum != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(DayNum);
      }
      if (Cd != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Cd);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Each progress entry costs a tag byte, a length prefix and the entry's own CalculateSize,
      // which is how the codec sizes messages.
      size += progress_.CalculateSize(_repeated_progress_codec);
      if (DayNum != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DayNum);
      }
      if (Cd != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Cd);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AllBottleProgress other) {
      if (other == null) {
        return;
      }
      // Appends other's progress entries after the existing ones instead of matching them by
      // position; DayNum and Cd are taken only when they are non-zero in other.
      progress_.Add(other.progress_);
      if (other.DayNum != 0) {
        DayNum = other.DayNum;
      }
      if (other.Cd != 0) {
        Cd = other.Cd;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            input.SkipLastField();
            break;
          // Each tag 10 record is parsed into one BottleProgress and appended. Unlike the uint
          // lists, there is no second case here, because messages have no packed form.
          case 10: {
            progress_.AddEntriesFrom(input, _repeated_progress_codec);
            break;
          }
          case 16: {
            DayNum = input.ReadInt32();
            break;
          }
          case 24: {
            Cd = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  ///小本本
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class SaveBook : pb::IMessage<SaveBook> {
    /// <summary>
    /// Shared parser that builds an empty SaveBook and fills it through
    /// MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<SaveBook> _parser = new pb::MessageParser<SaveBook>(() => new SaveBook());
    public static pb::MessageParser<SaveBook> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Entry 18 of RoleReflection's message types; the index must match SaveBook's position
      // there.
      get { return global::ROLE.RoleReflection.Descriptor.MessageTypes[18]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SaveBook() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SaveBook(SaveBook other) : this() {
      // Both lists are cloned, so the copy's Book and Datetime can change without touching this
      // instance.
      book_ = other.book_.Clone();
      datetime_ = other.datetime_.Clone();
      roleId_ = other.roleId_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SaveBook Clone() {
      return new SaveBook(this);
    }

    /// <summary>Field number for the "book" field.</summary>
    public const int BookFieldNumber = 1;
    /// <summary>
    /// Book is field 1, a packed uint32 list under tag 10, which is (1 &lt;&lt; 3) | 2.
    /// </summary>
    private static readonly pb::FieldCodec<uint> _repeated_book_codec
        = pb::FieldCodec.ForUInt32(10);
    private readonly pbc::RepeatedField<uint> book_ = new pbc::RepeatedField<uint>();
    /// <summary>
    /// 60个字
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<uint> Book {
      get { return book_; }
    }

    /// <summary>Field number for the "datetime" field.</summary>
    public const int DatetimeFieldNumber = 2;
    /// <summary>
    /// Datetime is field 2, a packed uint64 list under tag 18, which is (2 &lt;&lt; 3) | 2.
    /// </summary>
    private static readonly pb::FieldCodec<ulong> _repeated_datetime_codec
        = pb::FieldCodec.ForUInt64(18);
    private readonly pbc::RepeatedField<ulong> datetime_ = new pbc::RepeatedField<ulong>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<ulong> Datetime {
      get { return datetime_; }
    }

    /// <summary>Field number for the "roleId" field.</summary>
    public const int RoleIdFieldNumber = 3;
    /// <summary>
    /// RoleId is field 3, a varint under tag 24.
    /// </summary>
    private ulong roleId_;
    /// <summary>
    /// 用户id
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong RoleId {
      get { return roleId_; }
      set {
        roleId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SaveBook);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SaveBook other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Book and Datetime are compared as separate ordered lists; nothing here ties their lengths
      // or positions to each other.
      if(!book_.Equals(other.book_)) return false;
      if(!datetime_.Equals(other.datetime_)) return false;
      if (RoleId != other.RoleId) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      hash ^= book_.GetHashCode();
      hash ^= datetime_.GetHashCode();
      if (RoleId != 0UL) hash ^= RoleId.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Book, Datetime and RoleId are written in rising field-number order; empty lists and a zero
      // RoleId produce no bytes.
      book_.WriteTo(output, _repeated_book_codec);
      datetime_.WriteTo(output, _repeated_datetime_codec);
      if (RoleId != 0UL) {
        output.WriteRawTag(24);
        output.WriteUInt64(RoleId);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += book_.CalculateSize(_repeated_book_codec);
      // Each non-empty list adds one tag byte, a length prefix and the sum of its varint sizes.
      size += datetime_.CalculateSize(_repeated_datetime_codec);
      if (RoleId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(RoleId);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SaveBook other) {
      if (other == null) {
        return;
      }
      // Both lists are appended to, not replaced, so merging the same SaveBook twice doubles its
      // entries.
      book_.Add(other.book_);
      datetime_.Add(other.datetime_);
      if (other.RoleId != 0UL) {
        RoleId = other.RoleId;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            input.SkipLastField();
            break;
          // Tag 10 is packed Book and tag 8 the unpacked varint form; both append through the same
          // codec.
          case 10:
          case 8: {
            book_.AddEntriesFrom(input, _repeated_book_codec);
            break;
          }
          // Tag 18 is packed Datetime and tag 16 the unpacked varint form of field 2; both append.
          case 18:
          case 16: {
            datetime_.AddEntriesFrom(input, _repeated_datetime_codec);
            break;
          }
          // A repeated RoleId tag overwrites the earlier value.
          case 24: {
            RoleId = input.ReadUInt64();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// 课题
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class Topic : pb::IMessage<Topic> {
    /// <summary>
    /// Shared parser that builds an empty Topic and fills it through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<Topic> _parser = new pb::MessageParser<Topic>(() => new Topic());
    public static pb::MessageParser<Topic> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Entry 19 of RoleReflection's message types; the index must match Topic's position there.
      get { return global::ROLE.RoleReflection.Descriptor.MessageTypes[19]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Topic() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Topic(Topic other) : this() {
      // All four fields are value types, so assignment copies them fully.
      topicId_ = other.topicId_;
      practiseStep_ = other.practiseStep_;
      datetime_ = other.datetime_;
      star_ = other.star_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Topic Clone() {
      return new Topic(this);
    }

    /// <summary>Field number for the "topicId" field.</summary>
    public const int TopicIdFieldNumber = 1;
    /// <summary>
    /// TopicId is field 1, a uint32 varint under tag 8.
    /// </summary>
    private uint topicId_;
    /// <summary>
    /// 课题id
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint TopicId {
      get { return topicId_; }
      set {
        topicId_ = value;
      }
    }

    /// <summary>Field number for the "practiseStep" field.</summary>
    public const int PractiseStepFieldNumber = 2;
    /// <summary>
    /// PractiseStep is field 2, a uint32 varint under tag 16.
    /// </summary>
    private uint practiseStep_;
    /// <summary>
    /// 课题练习阶段
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint PractiseStep {
      get { return practiseStep_; }
      set {
        practiseStep_ = value;
      }
    }

    /// <summary>Field number for the "datetime" field.</summary>
    public const int DatetimeFieldNumber = 3;
    /// <summary>
    /// Datetime is a single uint64 here, field 3 under tag 24, unlike the list of the same name in
    /// SaveBook.
    /// </summary>
    private ulong datetime_;
    /// <summary>
    /// 保存课题的时间
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong Datetime {
      get { return datetime_; }
      set {
        datetime_ = value;
      }
    }

    /// <summary>Field number for the "star" field.</summary>
    public const int StarFieldNumber = 4;
    /// <summary>
    /// Star is field 4 under tag 32. Being unsigned, it never takes the ten-byte form that a
    /// negative int32 would.
    /// </summary>
    private uint star_;
    /// <summary>
    /// 课题练习时获得的星星
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint Star {
      get { return star_; }
      set {
        star_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as Topic);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Topic other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The four fields are compared in field-number order; any difference returns false.
      if (TopicId != other.TopicId) return false;
      if (PractiseStep != other.PractiseStep) return false;
      if (Datetime != other.Datetime) return false;
      if (Star != other.Star) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Same XOR scheme as the other types: fields at zero leave the starting value of 1
      // unchanged.
      int hash = 1;
      if (TopicId != 0) hash ^= TopicId.GetHashCode();
      if (PractiseStep != 0) hash ^= PractiseStep.GetHashCode();
      if (Datetime != 0UL) hash ^= Datetime.GetHashCode();
      if (Star != 0) hash ^= Star.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written only when non-zero, in rising field-number order.
      if (TopicId != 0) {
        output.WriteRawTag(8);
        output.WriteUInt32(TopicId);
      }
      if (PractiseStep != 0) {
        output.WriteRawTag(16);
        output.WriteUInt32(PractiseStep);
      }
      if (Datetime != 0UL) {
        output.WriteRawTag(24);
        output.WriteUInt64(Datetime);
      }
      if (Star != 0) {
        output.WriteRawTag(32);
        output.WriteUInt32(Star);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Example: TopicId 5 and Star 3 with the rest zero gives (1 + 1) + (1 + 1) = 4 bytes, since
      // both values fit in one varint byte.
      int size = 0;
      if (TopicId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(TopicId);
      }
      if (PractiseStep != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(PractiseStep);
      }
      if (Datetime != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Datetime);
      }
      if (Star != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Star);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Topic other) {
      if (other == null) {
        return;
      }
      // Only non-zero fields of other are copied, so a zero PractiseStep or Star in other leaves
      // this message's value in place.
      if (other.TopicId != 0) {
        TopicId = other.TopicId;
      }
      if (other.PractiseStep != 0) {
        PractiseStep = other.PractiseStep;
      }
      if (other.Datetime != 0UL) {
        Datetime = other.Datetime;
      }
      if (other.Star != 0) {
        Star = other.Star;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads tags until ReadTag returns 0. Tags 8, 16, 24 and 32 set their fields, and any other
      // tag is skipped.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            TopicId = input.ReadUInt32();
            break;
          }
          case 16: {
            PractiseStep = input.ReadUInt32();
            break;
          }
          case 24: {
            Datetime = input.ReadUInt64();
            break;
          }
          case 32: {
            Star = input.ReadUInt32();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
