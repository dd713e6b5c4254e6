/*
 * Six protobuf message classes in the RACE namespace carry race data: a start time with a list of
 * integers, a road change and its notification with a Pid, a state with start and end times,
 * per-Pid settle data with items and right and wrong counts, and a settle message that holds a
 * list of that settle data. Each class writes and reads the protobuf binary wire format by hand.
 * WriteTo and CalculateSize skip scalars that hold zero, MergeFrom(CodedInputStream) dispatches on
 * wire tags and skips unknown ones, and MergeFrom(message) copies only nonzero scalars and appends
 * repeated entries. Each Descriptor is looked up by position in RACE.RaceReflection, so the class
 * order must match that list.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace RACE {

/// <summary>
/// Marked DebuggerNonUserCode, so the debugger steps over its members; it pairs an unsigned 64-bit
/// StartTime (field 1) with a repeated int32 Question list (field 2).
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed class RaceInit : pb::IMessage<RaceInit> {
  /// <summary>
  /// Parser.ParseFrom builds an empty instance through this factory and then fills it with
  /// MergeFrom(CodedInputStream), so the parameterless constructor must leave every field at its
  /// default.
  /// </summary>
  private static readonly pb::MessageParser<RaceInit> _parser = new pb::MessageParser<RaceInit>(() => new RaceInit());
  public static pb::MessageParser<RaceInit> Parser { get { return _parser; } }

  public static pbr::MessageDescriptor Descriptor {
    // Index 0 ties this class to the first message type in the reflection descriptor; reordering
    // the messages there without changing this index would attach the wrong schema.
    get { return global::RACE.RaceReflection.Descriptor.MessageTypes[0]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  public const int StartTimeFieldNumber = 1;
  private ulong startTime_;
  public const int QuestionFieldNumber = 2;
  /// <summary>
  /// Tag 18 is field 2 shifted left three bits plus wire type 2 (2*8+2), so the list is written
  /// packed: one tag and a length prefix, followed by every value as a varint.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_question_codec
      = pb::FieldCodec.ForInt32(18);
  private readonly pbc::RepeatedField<int> question_ = new pbc::RepeatedField<int>();
  public RaceInit() {
  }

  /// <summary>
  /// The Question list is cloned rather than shared, so adding to the copy's list leaves the
  /// source's list unchanged; StartTime is a value type and is copied directly.
  /// </summary>
  public RaceInit(RaceInit other) : this() {
    startTime_ = other.startTime_;
    question_ = other.question_.Clone();
  }

  public RaceInit Clone() {
    return new RaceInit(this);
  }

  public ulong StartTime {
    get { return startTime_; }
    set {
      startTime_ = value;
    }
  }

  /// <summary>
  /// There is no setter, because the field is readonly; callers change the contents through Add,
  /// Clear and the indexer on the returned list.
  /// </summary>
  public pbc::RepeatedField<int> Question {
    get { return question_; }
  }

  public override bool Equals(object other) {
    return Equals(other as RaceInit);
  }

  /// <summary>
  /// Two messages are equal when StartTime matches and the lists hold the same values in the same
  /// order, as RepeatedField.Equals compares them element by element.
  /// </summary>
  public bool Equals(RaceInit other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (StartTime != other.StartTime) return false;
    if(!question_.Equals(other.question_)) return false;
    return true;
  }

  /// <summary>
  /// The hash starts at 1 and XORs in each part; a zero StartTime is skipped, so it adds nothing,
  /// which keeps equal messages at equal hashes.
  /// </summary>
  public override int GetHashCode() {
    int hash = 1;
    if (StartTime != 0UL) hash ^= StartTime.GetHashCode();
    hash ^= question_.GetHashCode();
    return hash;
  }

  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// Fields go out in field-number order, and a zero StartTime is left out entirely, since a reader
  /// treats an absent field as zero anyway.
  /// </summary>
  public void WriteTo(pb::CodedOutputStream output) {
    if (StartTime != 0UL) {
      // Tag 8 is field 1 with wire type 0 (1*8+0), a varint; for example StartTime 300 is written
      // as the tag byte followed by the two varint bytes 0xAC 0x02.
      output.WriteRawTag(8);
      output.WriteUInt64(StartTime);
    }
    // An empty list writes nothing at all, not even a tag.
    question_.WriteTo(output, _repeated_question_codec);
  }

  /// <summary>
  /// The total must match exactly what WriteTo emits, because callers use it to size buffers and
  /// length prefixes; for StartTime 300 it adds 1 for the tag plus 2 for the varint, giving 3.
  /// </summary>
  public int CalculateSize() {
    int size = 0;
    if (StartTime != 0UL) {
      size += 1 + pb::CodedOutputStream.ComputeUInt64Size(StartTime);
    }
    size += question_.CalculateSize(_repeated_question_codec);
    return size;
  }

  /// <summary>
  /// A null argument is ignored; a zero StartTime in the other message leaves this one's value
  /// alone, so a merge can never reset the field to zero.
  /// </summary>
  public void MergeFrom(RaceInit other) {
    if (other == null) {
      return;
    }
    if (other.StartTime != 0UL) {
      StartTime = other.StartTime;
    }
    // The other message's values are appended, not substituted, so merging the same message twice
    // duplicates every Question entry.
    question_.Add(other.question_);
  }

  /// <summary>
  /// Reading continues until ReadTag returns 0, which marks the end of the input or of the current
  /// length limit; a later occurrence of a scalar field overwrites an earlier one.
  /// </summary>
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // An unknown tag has its value skipped and discarded, so fields this class does not know
          // are lost if the message is written again.
          input.SkipLastField();
          break;
        case 8: {
          StartTime = input.ReadUInt64();
          break;
        }
        // Both encodings of field 2 are accepted: 18 is the packed form, and 16 (2*8+0) is the
        // plain form with one varint per tag; AddEntriesFrom reads whichever form it finds and
        // appends.
        case 18:
        case 16: {
          question_.AddEntriesFrom(input, _repeated_question_codec);
          break;
        }
      }
    }
  }

}

/// <summary>
/// It holds an int32 Road (field 1) and an unsigned 64-bit StartTime (field 2), and follows the
/// same zero-skip and merge rules as RaceInit.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed class ChangeRoad : pb::IMessage<ChangeRoad> {
  private static readonly pb::MessageParser<ChangeRoad> _parser = new pb::MessageParser<ChangeRoad>(() => new ChangeRoad());
  public static pb::MessageParser<ChangeRoad> Parser { get { return _parser; } }

  public static pbr::MessageDescriptor Descriptor {
    // Index 1 binds this class to the second message type in the reflection descriptor.
    get { return global::RACE.RaceReflection.Descriptor.MessageTypes[1]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  public const int RoadFieldNumber = 1;
  private int road_;
  public const int StartTimeFieldNumber = 2;
  private ulong startTime_;
  public ChangeRoad() {
  }

  /// <summary>
  /// Both fields are value types, so copying them gives a fully independent instance.
  /// </summary>
  public ChangeRoad(ChangeRoad other) : this() {
    road_ = other.road_;
    startTime_ = other.startTime_;
  }

  public ChangeRoad Clone() {
    return new ChangeRoad(this);
  }

  public int Road {
    get { return road_; }
    set {
      road_ = value;
    }
  }

  public ulong StartTime {
    get { return startTime_; }
    set {
      startTime_ = value;
    }
  }

  public override bool Equals(object other) {
    return Equals(other as ChangeRoad);
  }

  public bool Equals(ChangeRoad other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Road != other.Road) return false;
    if (StartTime != other.StartTime) return false;
    return true;
  }

  public override int GetHashCode() {
    int hash = 1;
    // Zero fields are left out of the hash, so a default instance hashes to exactly 1.
    if (Road != 0) hash ^= Road.GetHashCode();
    if (StartTime != 0UL) hash ^= StartTime.GetHashCode();
    return hash;
  }

  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  public void WriteTo(pb::CodedOutputStream output) {
    // Road is written as a signed varint, so a negative Road takes ten bytes on the wire, not a
    // short form.
    if (Road != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Road);
    }
    if (StartTime != 0UL) {
      // Tag 16 is field 2 with wire type 0 (2*8+0).
      output.WriteRawTag(16);
      output.WriteUInt64(StartTime);
    }
  }

  public int CalculateSize() {
    int size = 0;
    if (Road != 0) {
      // ComputeInt32Size returns 10 for any negative value, so Road -1 adds 1+10=11 bytes, while
      // Road 5 adds 1+1=2.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Road);
    }
    if (StartTime != 0UL) {
      size += 1 + pb::CodedOutputStream.ComputeUInt64Size(StartTime);
    }
    return size;
  }

  /// <summary>
  /// Only nonzero values in the other message take effect, so merging cannot set Road or StartTime
  /// back to zero.
  /// </summary>
  public void MergeFrom(ChangeRoad other) {
    if (other == null) {
      return;
    }
    if (other.Road != 0) {
      Road = other.Road;
    }
    if (other.StartTime != 0UL) {
      StartTime = other.StartTime;
    }
  }

  /// <summary>
  /// A tag carrying a field number this class knows but an unexpected wire type lands in the
  /// default branch and is skipped.
  /// </summary>
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 8: {
          Road = input.ReadInt32();
          break;
        }
        case 16: {
          StartTime = input.ReadUInt64();
          break;
        }
      }
    }
  }

}

/// <summary>
/// The fields mirror ChangeRoad, with an int32 Pid added as field 3; the wire layout of fields 1
/// and 2 matches ChangeRoad's, so the same bytes parse as either type.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed class NotifyChangeRoad : pb::IMessage<NotifyChangeRoad> {
  private static readonly pb::MessageParser<NotifyChangeRoad> _parser = new pb::MessageParser<NotifyChangeRoad>(() => new NotifyChangeRoad());
  public static pb::MessageParser<NotifyChangeRoad> Parser { get { return _parser; } }

  public static pbr::MessageDescriptor Descriptor {
    // Index 2 binds this class to the third message type in the reflection descriptor.
    get { return global::RACE.RaceReflection.Descriptor.MessageTypes[2]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  public const int RoadFieldNumber = 1;
  private int road_;
  public const int StartTimeFieldNumber = 2;
  private ulong startTime_;
  public const int PidFieldNumber = 3;
  private int pid_;
  public NotifyChangeRoad() {
  }

  public NotifyChangeRoad(NotifyChangeRoad other) : this() {
    road_ = other.road_;
    startTime_ = other.startTime_;
    pid_ = other.pid_;
  }

  public NotifyChangeRoad Clone() {
    return new NotifyChangeRoad(this);
  }

  public int Road {
    get { return road_; }
    set {
      road_ = value;
    }
  }

  public ulong StartTime {
    get { return startTime_; }
    set {
      startTime_ = value;
    }
  }

  public int Pid {
    get { return pid_; }
    set {
      pid_ = value;
    }
  }

  public override bool Equals(object other) {
    return Equals(other as NotifyChangeRoad);
  }

  public bool Equals(NotifyChangeRoad other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Road != other.Road) return false;
    if (StartTime != other.StartTime) return false;
    if (Pid != other.Pid) return false;
    return true;
  }

  /// <summary>
  /// Each nonzero field is XORed into a hash that starts at 1, so two fields holding equal values
  /// cancel each other out; this only affects hash spread, not Equals.
  /// </summary>
  public override int GetHashCode() {
    int hash = 1;
    if (Road != 0) hash ^= Road.GetHashCode();
    if (StartTime != 0UL) hash ^= StartTime.GetHashCode();
    if (Pid != 0) hash ^= Pid.GetHashCode();
    return hash;
  }

  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  public void WriteTo(pb::CodedOutputStream output) {
    if (Road != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Road);
    }
    if (StartTime != 0UL) {
      output.WriteRawTag(16);
      output.WriteUInt64(StartTime);
    }
    if (Pid != 0) {
      // Tag 24 is field 3 with wire type 0 (3*8+0); Pid is left out when it is zero.
      output.WriteRawTag(24);
      output.WriteInt32(Pid);
    }
  }

  /// <summary>
  /// For example Road 2, StartTime 0 and Pid 7 give (1+1)+(1+1)=4 bytes, because the zero StartTime
  /// adds nothing.
  /// </summary>
  public int CalculateSize() {
    int size = 0;
    if (Road != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Road);
    }
    if (StartTime != 0UL) {
      size += 1 + pb::CodedOutputStream.ComputeUInt64Size(StartTime);
    }
    if (Pid != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Pid);
    }
    return size;
  }

  /// <summary>
  /// A null argument is ignored, and each zero field in the other message keeps this message's
  /// current value.
  /// </summary>
  public void MergeFrom(NotifyChangeRoad other) {
    if (other == null) {
      return;
    }
    if (other.Road != 0) {
      Road = other.Road;
    }
    if (other.StartTime != 0UL) {
      StartTime = other.StartTime;
    }
    if (other.Pid != 0) {
      Pid = other.Pid;
    }
  }

  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 8: {
          Road = input.ReadInt32();
          break;
        }
        case 16: {
          StartTime = input.ReadUInt64();
          break;
        }
        case 24: {
          Pid = input.ReadInt32();
          break;
        }
      }
    }
  }

}

/// <summary>
/// It holds an int32 State (field 1) and two unsigned 64-bit times, StartTime (field 2) and EndTime
/// (field 3); all three use varint tags 8, 16 and 24.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed class RaceSpeed : pb::IMessage<RaceSpeed> {
  private static readonly pb::MessageParser<RaceSpeed> _parser = new pb::MessageParser<RaceSpeed>(() => new RaceSpeed());
  public static pb::MessageParser<RaceSpeed> Parser { get { return _parser; } }

  public static pbr::MessageDescriptor Descriptor {
    // Index 3 binds this class to the fourth message type in the reflection descriptor.
    get { return global::RACE.RaceReflection.Descriptor.MessageTypes[3]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  public const int StateFieldNumber = 1;
  private int state_;
  public const int StartTimeFieldNumber = 2;
  private ulong startTime_;
  public const int EndTimeFieldNumber = 3;
  private ulong endTime_;
  public RaceSpeed() {
  }

  public RaceSpeed(RaceSpeed other) : this() {
    state_ = other.state_;
    startTime_ = other.startTime_;
    endTime_ = other.endTime_;
  }

  public RaceSpeed Clone() {
    return new RaceSpeed(this);
  }

  public int State {
    get { return state_; }
    set {
      state_ = value;
    }
  }

  public ulong StartTime {
    get { return startTime_; }
    set {
      startTime_ = value;
    }
  }

  public ulong EndTime {
    get { return endTime_; }
    set {
      endTime_ = value;
    }
  }

  public override bool Equals(object other) {
    return Equals(other as RaceSpeed);
  }

  public bool Equals(RaceSpeed other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (State != other.State) return false;
    if (StartTime != other.StartTime) return false;
    if (EndTime != other.EndTime) return false;
    return true;
  }

  public override int GetHashCode() {
    int hash = 1;
    if (State != 0) hash ^= State.GetHashCode();
    if (StartTime != 0UL) hash ^= StartTime.GetHashCode();
    if (EndTime != 0UL) hash ^= EndTime.GetHashCode();
    return hash;
  }

  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// Fields are written in ascending field-number order and each zero field is left out, so an
  /// all-zero message serializes to zero bytes.
  /// </summary>
  public void WriteTo(pb::CodedOutputStream output) {
    if (State != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(State);
    }
    if (StartTime != 0UL) {
      output.WriteRawTag(16);
      output.WriteUInt64(StartTime);
    }
    if (EndTime != 0UL) {
      output.WriteRawTag(24);
      output.WriteUInt64(EndTime);
    }
  }

  /// <summary>
  /// Each nonzero field costs one tag byte plus its varint length, which must match WriteTo
  /// exactly.
  /// </summary>
  public int CalculateSize() {
    int size = 0;
    if (State != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(State);
    }
    if (StartTime != 0UL) {
      size += 1 + pb::CodedOutputStream.ComputeUInt64Size(StartTime);
    }
    if (EndTime != 0UL) {
      size += 1 + pb::CodedOutputStream.ComputeUInt64Size(EndTime);
    }
    return size;
  }

  /// <summary>
  /// Merging a message whose fields are all zero changes nothing.
  /// </summary>
  public void MergeFrom(RaceSpeed other) {
    if (other == null) {
      return;
    }
    if (other.State != 0) {
      State = other.State;
    }
    if (other.StartTime != 0UL) {
      StartTime = other.StartTime;
    }
    if (other.EndTime != 0UL) {
      EndTime = other.EndTime;
    }
  }

  /// <summary>
  /// Tags 8, 16 and 24 set State, StartTime and EndTime; any other tag is skipped.
  /// </summary>
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 8: {
          State = input.ReadInt32();
          break;
        }
        case 16: {
          StartTime = input.ReadUInt64();
          break;
        }
        case 24: {
          EndTime = input.ReadUInt64();
          break;
        }
      }
    }
  }

}

/// <summary>
/// It holds an int32 Pid and an int32 Timer (fields 1 and 2), a repeated COMMON.ItemPair list
/// (field 3) and two int32 counts, RightNum and WrongNum (fields 4 and 5).
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed class RaceSettleData : pb::IMessage<RaceSettleData> {
  private static readonly pb::MessageParser<RaceSettleData> _parser = new pb::MessageParser<RaceSettleData>(() => new RaceSettleData());
  public static pb::MessageParser<RaceSettleData> Parser { get { return _parser; } }

  public static pbr::MessageDescriptor Descriptor {
    // Index 4 binds this class to the fifth message type in the reflection descriptor.
    get { return global::RACE.RaceReflection.Descriptor.MessageTypes[4]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  public const int PidFieldNumber = 1;
  private int pid_;
  public const int TimerFieldNumber = 2;
  private int timer_;
  public const int ItemFieldNumber = 3;
  /// <summary>
  /// Tag 26 is field 3 with wire type 2 (3*8+2), so each ItemPair is written as its own
  /// length-prefixed record; a list of messages is never packed.
  /// </summary>
  private static readonly pb::FieldCodec<global::COMMON.ItemPair> _repeated_item_codec
      = pb::FieldCodec.ForMessage(26, global::COMMON.ItemPair.Parser);
  private readonly pbc::RepeatedField<global::COMMON.ItemPair> item_ = new pbc::RepeatedField<global::COMMON.ItemPair>();
  public const int RightNumFieldNumber = 4;
  private int rightNum_;
  public const int WrongNumFieldNumber = 5;
  private int wrongNum_;
  public RaceSettleData() {
  }

  /// <summary>
  /// The item list is cloned so the copy has its own list; adding to or removing from one list does
  /// not affect the other.
  /// </summary>
  public RaceSettleData(RaceSettleData other) : this() {
    pid_ = other.pid_;
    timer_ = other.timer_;
    item_ = other.item_.Clone();
    rightNum_ = other.rightNum_;
    wrongNum_ = other.wrongNum_;
  }

  public RaceSettleData Clone() {
    return new RaceSettleData(this);
  }

  public int Pid {
    get { return pid_; }
    set {
      pid_ = value;
    }
  }

  public int Timer {
    get { return timer_; }
    set {
      timer_ = value;
    }
  }

  public pbc::RepeatedField<global::COMMON.ItemPair> Item {
    get { return item_; }
  }

  public int RightNum {
    get { return rightNum_; }
    set {
      rightNum_ = value;
    }
  }

  public int WrongNum {
    get { return wrongNum_; }
    set {
      wrongNum_ = value;
    }
  }

  public override bool Equals(object other) {
    return Equals(other as RaceSettleData);
  }

  public bool Equals(RaceSettleData other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Pid != other.Pid) return false;
    if (Timer != other.Timer) return false;
    // The item lists must hold equal ItemPair values in the same order, as judged by the ItemPair
    // type's own Equals.
    if(!item_.Equals(other.item_)) return false;
    if (RightNum != other.RightNum) return false;
    if (WrongNum != other.WrongNum) return false;
    return true;
  }

  public override int GetHashCode() {
    int hash = 1;
    if (Pid != 0) hash ^= Pid.GetHashCode();
    if (Timer != 0) hash ^= Timer.GetHashCode();
    hash ^= item_.GetHashCode();
    if (RightNum != 0) hash ^= RightNum.GetHashCode();
    if (WrongNum != 0) hash ^= WrongNum.GetHashCode();
    return hash;
  }

  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// The item records are written between Timer and RightNum, which keeps the output in
  /// field-number order (1, 2, 3, 4, 5).
  /// </summary>
  public void WriteTo(pb::CodedOutputStream output) {
    if (Pid != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Pid);
    }
    if (Timer != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(Timer);
    }
    item_.WriteTo(output, _repeated_item_codec);
    if (RightNum != 0) {
      output.WriteRawTag(32);
      output.WriteInt32(RightNum);
    }
    if (WrongNum != 0) {
      output.WriteRawTag(40);
      output.WriteInt32(WrongNum);
    }
  }

  public int CalculateSize() {
    int size = 0;
    if (Pid != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Pid);
    }
    if (Timer != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Timer);
    }
    // The list's size counts a tag byte, a length prefix and the body for every element, and is 0
    // when the list is empty.
    size += item_.CalculateSize(_repeated_item_codec);
    if (RightNum != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(RightNum);
    }
    if (WrongNum != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(WrongNum);
    }
    return size;
  }

  /// <summary>
  /// Scalars are copied only when nonzero, while the items of the other message are appended after
  /// this message's existing items.
  /// </summary>
  public void MergeFrom(RaceSettleData other) {
    if (other == null) {
      return;
    }
    if (other.Pid != 0) {
      Pid = other.Pid;
    }
    if (other.Timer != 0) {
      Timer = other.Timer;
    }
    item_.Add(other.item_);
    if (other.RightNum != 0) {
      RightNum = other.RightNum;
    }
    if (other.WrongNum != 0) {
      WrongNum = other.WrongNum;
    }
  }

  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 8: {
          Pid = input.ReadInt32();
          break;
        }
        case 16: {
          Timer = input.ReadInt32();
          break;
        }
        // Each occurrence of tag 26 parses one ItemPair and appends it, so items spread across the
        // input keep their arrival order.
        case 26: {
          item_.AddEntriesFrom(input, _repeated_item_codec);
          break;
        }
        // Tags 32 and 40 are fields 4 and 5 with wire type 0 (4*8 and 5*8).
        case 32: {
          RightNum = input.ReadInt32();
          break;
        }
        case 40: {
          WrongNum = input.ReadInt32();
          break;
        }
      }
    }
  }

}

/// <summary>
/// It wraps a single repeated RaceSettleData list as field 1 and has no scalar fields.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed class RaceSettle : pb::IMessage<RaceSettle> {
  private static readonly pb::MessageParser<RaceSettle> _parser = new pb::MessageParser<RaceSettle>(() => new RaceSettle());
  public static pb::MessageParser<RaceSettle> Parser { get { return _parser; } }

  public static pbr::MessageDescriptor Descriptor {
    // Index 5 binds this class to the sixth message type in the reflection descriptor.
    get { return global::RACE.RaceReflection.Descriptor.MessageTypes[5]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  public const int DataFieldNumber = 1;
  /// <summary>
  /// Tag 10 is field 1 with wire type 2 (1*8+2); each RaceSettleData entry is written as a
  /// length-prefixed nested message.
  /// </summary>
  private static readonly pb::FieldCodec<global::RACE.RaceSettleData> _repeated_data_codec
      = pb::FieldCodec.ForMessage(10, global::RACE.RaceSettleData.Parser);
  private readonly pbc::RepeatedField<global::RACE.RaceSettleData> data_ = new pbc::RepeatedField<global::RACE.RaceSettleData>();
  public RaceSettle() {
  }

  public RaceSettle(RaceSettle other) : this() {
    // Clone gives the copy its own list, so adding to or removing from the copy's list leaves the
    // source's list unchanged.
    data_ = other.data_.Clone();
  }

  public RaceSettle Clone() {
    return new RaceSettle(this);
  }

  public pbc::RepeatedField<global::RACE.RaceSettleData> Data {
    get { return data_; }
  }

  public override bool Equals(object other) {
    return Equals(other as RaceSettle);
  }

  public bool Equals(RaceSettle other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if(!data_.Equals(other.data_)) return false;
    return true;
  }

  public override int GetHashCode() {
    int hash = 1;
    // The hash is 1 XORed with the list's hash, so it depends on every nested entry's own hash.
    hash ^= data_.GetHashCode();
    return hash;
  }

  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// An empty Data list writes nothing, so an empty RaceSettle serializes to zero bytes.
  /// </summary>
  public void WriteTo(pb::CodedOutputStream output) {
    data_.WriteTo(output, _repeated_data_codec);
  }

  public int CalculateSize() {
    int size = 0;
    size += data_.CalculateSize(_repeated_data_codec);
    return size;
  }

  public void MergeFrom(RaceSettle other) {
    if (other == null) {
      return;
    }
    // Entries from the other message are appended after the existing ones, so merging never
    // removes or replaces settle data.
    data_.Add(other.data_);
  }

  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 10: {
          // Each tag 10 parses one RaceSettleData through that class's own MergeFrom and appends
          // it to the list.
          data_.AddEntriesFrom(input, _repeated_data_codec);
          break;
        }
      }
    }
  }

}

}

#endregion


#pragma warning restore 1591, 0612, 3021
