#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace QUESTION {

#region Messages
/// <summary>
/// Message with nine fields numbered 1 to 9. Field 4 is a repeated QuestionPlayer, and all the
/// others are single integer or ulong values.
/// </summary>
public sealed class QuestionInfo : pb::IMessage<QuestionInfo> {
  /// <summary>
  /// The factory lambda gives every parse its own fresh instance, so parsed messages never share
  /// state.
  /// </summary>
  private static readonly pb::MessageParser<QuestionInfo> _parser = new pb::MessageParser<QuestionInfo>(() => new QuestionInfo());
  /// <summary>
  /// Tag 34 is field 4 shifted left by three and ORed with wire type 2 (4&lt;&lt;3|2), which marks
  /// a length-prefixed nested message. WriteTo, CalculateSize and MergeFrom all use this one codec,
  /// so its tag must match the case 34 in the read switch.
  /// </summary>
  private static readonly pb::FieldCodec<global::QUESTION.QuestionPlayer> _repeated_player_codec
      = pb::FieldCodec.ForMessage(34, global::QUESTION.QuestionPlayer.Parser);
  /// <summary>
  /// The list is readonly and created here, so Player is never null. Callers change its contents in
  /// place because the property has no setter.
  /// </summary>
  private readonly pbc::RepeatedField<global::QUESTION.QuestionPlayer> player_ = new pbc::RepeatedField<global::QUESTION.QuestionPlayer>();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<QuestionInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Looks up entry 14 in the message list of the QUESTION file descriptor. The index must match
    // this message's position in that descriptor, or reflection and JSON formatting would describe
    // the wrong type.
    get { return global::QUESTION.QuestionReflection.Descriptor.MessageTypes[14]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public QuestionInfo() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public QuestionInfo(QuestionInfo other) : this() {
    beginTime_ = other.beginTime_;
    curHp_ = other.curHp_;
    maxHp_ = other.maxHp_;
    player_ = other.player_.Clone();
    questionMax_ = other.questionMax_;
    questionCur_ = other.questionCur_;
    question_ = other.question_;
    step_ = other.step_;
    stepEndTime_ = other.stepEndTime_;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public QuestionInfo Clone() {
    return new QuestionInfo(this);
  }

  /// <summary>Field number for the "BeginTime" field.</summary>
  public const int BeginTimeFieldNumber = 1;
  /// <summary>
  /// Sent as field 1 with tag 8, which is 1&lt;&lt;3 with varint wire type 0.
  /// </summary>
  private ulong beginTime_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ulong BeginTime {
    get { return beginTime_; }
    set {
      beginTime_ = value;
    }
  }

  /// <summary>Field number for the "CurHp" field.</summary>
  public const int CurHpFieldNumber = 2;
  private int curHp_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CurHp {
    get { return curHp_; }
    set {
      curHp_ = value;
    }
  }

  /// <summary>Field number for the "MaxHp" field.</summary>
  public const int MaxHpFieldNumber = 3;
  private int maxHp_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int MaxHp {
    get { return maxHp_; }
    set {
      maxHp_ = value;
    }
  }

  /// <summary>Field number for the "Player" field.</summary>
  public const int PlayerFieldNumber = 4;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::QUESTION.QuestionPlayer> Player {
    get { return player_; }
  }

  /// <summary>Field number for the "QuestionMax" field.</summary>
  public const int QuestionMaxFieldNumber = 5;
  private int questionMax_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int QuestionMax {
    get { return questionMax_; }
    set {
      questionMax_ = value;
    }
  }

  /// <summary>Field number for the "QuestionCur" field.</summary>
  public const int QuestionCurFieldNumber = 6;
  private int questionCur_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int QuestionCur {
    get { return questionCur_; }
    set {
      questionCur_ = value;
    }
  }

  /// <summary>Field number for the "Question" field.</summary>
  public const int QuestionFieldNumber = 7;
  private int question_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Question {
    get { return question_; }
    set {
      question_ = value;
    }
  }

  /// <summary>Field number for the "Step" field.</summary>
  public const int StepFieldNumber = 8;
  private int step_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Step {
    get { return step_; }
    set {
      step_ = value;
    }
  }

  /// <summary>Field number for the "StepEndTime" field.</summary>
  public const int StepEndTimeFieldNumber = 9;
  /// <summary>
  /// Sent as field 9 with tag 72 (9&lt;&lt;3), as an unsigned varint.
  /// </summary>
  private ulong stepEndTime_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ulong StepEndTime {
    get { return stepEndTime_; }
    set {
      stepEndTime_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as QuestionInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(QuestionInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (BeginTime != other.BeginTime) return false;
    if (CurHp != other.CurHp) return false;
    if (MaxHp != other.MaxHp) return false;
    if(!player_.Equals(other.player_)) return false;
    if (QuestionMax != other.QuestionMax) return false;
    if (QuestionCur != other.QuestionCur) return false;
    if (Question != other.Question) return false;
    if (Step != other.Step) return false;
    if (StepEndTime != other.StepEndTime) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts from 1 and XORs in only the non-zero scalars, plus the list hash. Messages that are
    // equal under Equals therefore always get the same hash. Because XOR does not depend on order,
    // swapping two equal-valued fields does not change the result.
    int hash = 1;
    if (BeginTime != 0UL) hash ^= BeginTime.GetHashCode();
    if (CurHp != 0) hash ^= CurHp.GetHashCode();
    if (MaxHp != 0) hash ^= MaxHp.GetHashCode();
    hash ^= player_.GetHashCode();
    if (QuestionMax != 0) hash ^= QuestionMax.GetHashCode();
    if (QuestionCur != 0) hash ^= QuestionCur.GetHashCode();
    if (Question != 0) hash ^= Question.GetHashCode();
    if (Step != 0) hash ^= Step.GetHashCode();
    if (StepEndTime != 0UL) hash ^= StepEndTime.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Writes each scalar only when it is non-zero, as a one-byte tag followed by a varint, in
    // ascending field-number order. Every field number is below 16, so every tag fits in a single
    // byte.
    if (BeginTime != 0UL) {
      output.WriteRawTag(8);
      output.WriteUInt64(BeginTime);
    }
    if (CurHp != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(CurHp);
    }
    if (MaxHp != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(MaxHp);
    }
    // Writes one tag 34, a length prefix and the nested bytes for each player. An empty list
    // writes nothing.
    player_.WriteTo(output, _repeated_player_codec);
    if (QuestionMax != 0) {
      output.WriteRawTag(40);
      output.WriteInt32(QuestionMax);
    }
    if (QuestionCur != 0) {
      output.WriteRawTag(48);
      output.WriteInt32(QuestionCur);
    }
    if (Question != 0) {
      output.WriteRawTag(56);
      output.WriteInt32(Question);
    }
    if (Step != 0) {
      output.WriteRawTag(64);
      output.WriteInt32(Step);
    }
    if (StepEndTime != 0UL) {
      output.WriteRawTag(72);
      output.WriteUInt64(StepEndTime);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Must add up exactly what WriteTo emits, because callers size buffers from it. Worked
    // example: CurHp = 300 counts 1 tag byte plus a 2-byte varint, giving 3. A negative Int32
    // counts as 10 varint bytes because it is sign-extended to 64 bits.
    int size = 0;
    if (BeginTime != 0UL) {
      size += 1 + pb::CodedOutputStream.ComputeUInt64Size(BeginTime);
    }
    if (CurHp != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurHp);
    }
    if (MaxHp != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(MaxHp);
    }
    size += player_.CalculateSize(_repeated_player_codec);
    if (QuestionMax != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(QuestionMax);
    }
    if (QuestionCur != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(QuestionCur);
    }
    if (Question != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Question);
    }
    if (Step != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Step);
    }
    if (StepEndTime != 0UL) {
      size += 1 + pb::CodedOutputStream.ComputeUInt64Size(StepEndTime);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(QuestionInfo other) {
    // Merging from null leaves this message unchanged.
    if (other == null) {
      return;
    }
    // Only non-zero source values overwrite this message. A source cannot reset a field back to
    // zero through this path.
    if (other.BeginTime != 0UL) {
      BeginTime = other.BeginTime;
    }
    if (other.CurHp != 0) {
      CurHp = other.CurHp;
    }
    if (other.MaxHp != 0) {
      MaxHp = other.MaxHp;
    }
    // Appends the other message's players rather than replacing the list, so merging the same
    // source twice duplicates its entries.
    player_.Add(other.player_);
    if (other.QuestionMax != 0) {
      QuestionMax = other.QuestionMax;
    }
    if (other.QuestionCur != 0) {
      QuestionCur = other.QuestionCur;
    }
    if (other.Question != 0) {
      Question = other.Question;
    }
    if (other.Step != 0) {
      Step = other.Step;
    }
    if (other.StepEndTime != 0UL) {
      StepEndTime = other.StepEndTime;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        // Tags this message does not know are skipped and their bytes dropped. Parsing and then
        // writing again loses those fields.
        default:
          input.SkipLastField();
          break;
        case 8: {
          // If field 1 appears more than once in the input, the last value read wins. The same
          // holds for every scalar case below.
          BeginTime = input.ReadUInt64();
          break;
        }
        case 16: {
          CurHp = input.ReadInt32();
          break;
        }
        case 24: {
          MaxHp = input.ReadInt32();
          break;
        }
        case 34: {
          // Each tag-34 record parses one QuestionPlayer and appends it, so players accumulate
          // across records.
          player_.AddEntriesFrom(input, _repeated_player_codec);
          break;
        }
        case 40: {
          QuestionMax = input.ReadInt32();
          break;
        }
        case 48: {
          QuestionCur = input.ReadInt32();
          break;
        }
        case 56: {
          Question = input.ReadInt32();
          break;
        }
        case 64: {
          Step = input.ReadInt32();
          break;
        }
        case 72: {
          StepEndTime = input.ReadUInt64();
          break;
        }
      }
    }
  }

}

/// <summary>
/// Uses a subset of QuestionInfo's field numbers (2, 3, 4, 6, 8, 9) with the same tags and types.
/// Numbers 1, 5 and 7 are not part of this message.
/// </summary>
public sealed class SeaBossInfo : pb::IMessage<SeaBossInfo> {
  private static readonly pb::MessageParser<SeaBossInfo> _parser = new pb::MessageParser<SeaBossInfo>(() => new SeaBossInfo());
  private static readonly pb::FieldCodec<global::QUESTION.QuestionPlayer> _repeated_player_codec
      = pb::FieldCodec.ForMessage(34, global::QUESTION.QuestionPlayer.Parser);
  private readonly pbc::RepeatedField<global::QUESTION.QuestionPlayer> player_ = new pbc::RepeatedField<global::QUESTION.QuestionPlayer>();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<SeaBossInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Reads entry 15 of the QUESTION descriptor's message list. Like the index in QuestionInfo, it
    // must track the message's declared position.
    get { return global::QUESTION.QuestionReflection.Descriptor.MessageTypes[15]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SeaBossInfo() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SeaBossInfo(SeaBossInfo other) : this() {
    curHp_ = other.curHp_;
    maxHp_ = other.maxHp_;
    player_ = other.player_.Clone();
    questionCur_ = other.questionCur_;
    step_ = other.step_;
    stepEndTime_ = other.stepEndTime_;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SeaBossInfo Clone() {
    return new SeaBossInfo(this);
  }

  /// <summary>Field number for the "CurHp" field.</summary>
  public const int CurHpFieldNumber = 2;
  private int curHp_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CurHp {
    get { return curHp_; }
    set {
      curHp_ = value;
    }
  }

  /// <summary>Field number for the "MaxHp" field.</summary>
  public const int MaxHpFieldNumber = 3;
  private int maxHp_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int MaxHp {
    get { return maxHp_; }
    set {
      maxHp_ = value;
    }
  }

  /// <summary>Field number for the "Player" field.</summary>
  public const int PlayerFieldNumber = 4;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::QUESTION.QuestionPlayer> Player {
    get { return player_; }
  }

  /// <summary>Field number for the "QuestionCur" field.</summary>
  public const int QuestionCurFieldNumber = 6;
  private int questionCur_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int QuestionCur {
    get { return questionCur_; }
    set {
      questionCur_ = value;
    }
  }

  /// <summary>Field number for the "Step" field.</summary>
  public const int StepFieldNumber = 8;
  private int step_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Step {
    get { return step_; }
    set {
      step_ = value;
    }
  }

  /// <summary>Field number for the "StepEndTime" field.</summary>
  public const int StepEndTimeFieldNumber = 9;
  private ulong stepEndTime_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ulong StepEndTime {
    get { return stepEndTime_; }
    set {
      stepEndTime_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as SeaBossInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(SeaBossInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (CurHp != other.CurHp) return false;
    if (MaxHp != other.MaxHp) return false;
    if(!player_.Equals(other.player_)) return false;
    if (QuestionCur != other.QuestionCur) return false;
    if (Step != other.Step) return false;
    if (StepEndTime != other.StepEndTime) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Same scheme as QuestionInfo: start at 1 and XOR in only the non-zero fields and the list
    // hash.
    int hash = 1;
    if (CurHp != 0) hash ^= CurHp.GetHashCode();
    if (MaxHp != 0) hash ^= MaxHp.GetHashCode();
    hash ^= player_.GetHashCode();
    if (QuestionCur != 0) hash ^= QuestionCur.GetHashCode();
    if (Step != 0) hash ^= Step.GetHashCode();
    if (StepEndTime != 0UL) hash ^= StepEndTime.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (CurHp != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(CurHp);
    }
    if (MaxHp != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(MaxHp);
    }
    player_.WriteTo(output, _repeated_player_codec);
    if (QuestionCur != 0) {
      output.WriteRawTag(48);
      output.WriteInt32(QuestionCur);
    }
    if (Step != 0) {
      output.WriteRawTag(64);
      output.WriteInt32(Step);
    }
    if (StepEndTime != 0UL) {
      output.WriteRawTag(72);
      output.WriteUInt64(StepEndTime);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (CurHp != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurHp);
    }
    if (MaxHp != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(MaxHp);
    }
    size += player_.CalculateSize(_repeated_player_codec);
    if (QuestionCur != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(QuestionCur);
    }
    if (Step != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Step);
    }
    if (StepEndTime != 0UL) {
      size += 1 + pb::CodedOutputStream.ComputeUInt64Size(StepEndTime);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(SeaBossInfo other) {
    if (other == null) {
      return;
    }
    if (other.CurHp != 0) {
      CurHp = other.CurHp;
    }
    if (other.MaxHp != 0) {
      MaxHp = other.MaxHp;
    }
    player_.Add(other.player_);
    if (other.QuestionCur != 0) {
      QuestionCur = other.QuestionCur;
    }
    if (other.Step != 0) {
      Step = other.Step;
    }
    if (other.StepEndTime != 0UL) {
      StepEndTime = other.StepEndTime;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Tags 8, 40 and 56 fall through to here. Bytes written by QuestionInfo therefore parse
          // as a SeaBossInfo that keeps only the shared fields.
          input.SkipLastField();
          break;
        case 16: {
          CurHp = input.ReadInt32();
          break;
        }
        case 24: {
          MaxHp = input.ReadInt32();
          break;
        }
        case 34: {
          // Appends one QuestionPlayer for each tag-34 record.
          player_.AddEntriesFrom(input, _repeated_player_codec);
          break;
        }
        case 48: {
          QuestionCur = input.ReadInt32();
          break;
        }
        case 64: {
          Step = input.ReadInt32();
          break;
        }
        case 72: {
          StepEndTime = input.ReadUInt64();
          break;
        }
      }
    }
  }

}

#endregion

}

#endregion Designer generated code
