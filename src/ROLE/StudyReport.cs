/*
 * Carries thirteen unsigned integer counters as a protocol buffers message, twelve of them 64-bit
 * and one 32-bit, each kept in a private field behind a plain get/set property with no checks.
 * WriteTo and CalculateSize walk the fields in field-number order and skip any that equal zero, so
 * on the wire a zero counter cannot be told apart from an absent one. The static Parser creates an
 * empty instance and fills it through MergeFrom(CodedInputStream), which reads varint tags until
 * the input ends. The copy constructor, Equals, GetHashCode and both MergeFrom overloads cover the
 * same thirteen fields, so a new field belongs in each of them.
 */
using pb = global::Google.Protobuf;

namespace ROLE {
    public sealed class StudyReport : Google.Protobuf.IMessage<StudyReport> {
        /// <summary>
        /// One parser is shared by all callers. Its factory supplies a fresh empty StudyReport that
        /// parsing then merges input into, so every parsed message starts with all counters at
        /// zero.
        /// </summary>
        private static readonly Google.Protobuf.MessageParser<StudyReport> _parser = new Google.Protobuf.MessageParser<StudyReport>(() => new StudyReport());

        /// <summary>
        /// Each FieldNumber constant is the schema number of its field. The wire tag is that number
        /// shifted left three bits, with wire type 0 for varints, so field 1 gives tag 8 and field
        /// 13 gives 104. These are the values hard-coded in WriteTo and MergeFrom.
        /// </summary>
        public const int LearnTimeFieldNumber = 1;
        private ulong learnTime_;
        /// <summary>
        /// 学习时间
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ulong LearnTime {
          get { return learnTime_; }
          // The setter accepts any value, zero included, but a zero is treated as unset when the
          // message is written, sized or merged.
          set {
            learnTime_ = value;
          }
        }

        public const int LearnCreatureFieldNumber = 2;
        private ulong learnCreature_;
        /// <summary>
        /// 学习生物数
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ulong LearnCreature {
          get { return learnCreature_; }
          set {
            learnCreature_ = value;
          }
        }

        public const int ReviseCreatureFieldNumber = 3;
        private ulong reviseCreature_;
        /// <summary>
        /// 复习生物数
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ulong ReviseCreature {
          get { return reviseCreature_; }
          set {
            reviseCreature_ = value;
          }
        }

        public const int LearnDayFieldNumber = 4;
        private ulong learnDay_;
        /// <summary>
        /// 学习天数
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ulong LearnDay {
          get { return learnDay_; }
          set {
            learnDay_ = value;
          }
        }

        public const int RoleIdFieldNumber = 5;
        private ulong roleId_;
        /// <summary>
        /// 我的命格编号
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ulong RoleId {
          get { return roleId_; }
          set {
            roleId_ = value;
          }
        }

        public const int TodayStarFieldNumber = 6;
        private ulong todayStar_;
        /// <summary>
        /// 消耗当日命星数
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ulong TodayStar {
          get { return todayStar_; }
          set {
            todayStar_ = value;
          }
        }

        public const int TopicPracticeRightFieldNumber = 7;
        private ulong topicPracticeRight_;
        /// <summary>
        /// 练习题作答正确次数
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ulong TopicPracticeRight {
          get { return topicPracticeRight_; }
          set {
            topicPracticeRight_ = value;
          }
        }

        public const int TopicPracticeWrongFieldNumber = 8;
        private ulong topicPracticeWrong_;
        /// <summary>
        /// 练习题作答错误次数
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ulong TopicPracticeWrong {
          get { return topicPracticeWrong_; }
          set {
            topicPracticeWrong_ = value;
          }
        }

        public const int TodayGarbageFieldNumber = 9;
        /// <summary>
        /// This is the only 32-bit field, so it is written, sized and read with the UInt32 variants
        /// instead of the UInt64 ones used for the other twelve.
        /// </summary>
        private uint todayGarbage_;
        /// <summary>
        /// 当日废命格工坊数
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint TodayGarbage {
          get { return todayGarbage_; }
          set {
            todayGarbage_ = value;
          }
        }

        public const int TopicPracticeTodayFieldNumber = 10;
        private ulong topicPracticeToday_;
        /// <summary>
        /// 当日练习题命星数
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ulong TopicPracticeToday {
          get { return topicPracticeToday_; }
          set {
            topicPracticeToday_ = value;
          }
        }

        public const int TopicPracticeHistoryFieldNumber = 11;
        private ulong topicPracticeHistory_;
        /// <summary>
        /// 历史练习题命星数
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ulong TopicPracticeHistory {
          get { return topicPracticeHistory_; }
          set {
            topicPracticeHistory_ = value;
          }
        }

        public const int LearnTopicTodayFieldNumber = 12;
        private ulong learnTopicToday_;
        /// <summary>
        /// 当日学习课题命星数
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ulong LearnTopicToday {
          get { return learnTopicToday_; }
          set {
            learnTopicToday_ = value;
          }
        }

        public const int LearnTopicHistoryFieldNumber = 13;
        private ulong learnTopicHistory_;
        /// <summary>
        /// 历史学习课题命星数
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ulong LearnTopicHistory {
          get { return learnTopicHistory_; }
          set {
            learnTopicHistory_ = value;
          }
        }

        /// <summary>
        /// The parameterless constructor leaves every counter at its default of zero, which is the
        /// state the parser starts from.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public StudyReport() {}
        /// <summary>
        /// Copies every field one by one. Since all of them are value types, the copy shares no
        /// state with the source, and later changes to either one do not affect the other.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public StudyReport(StudyReport other) : this() {
            learnTime_ = other.learnTime_;
            learnCreature_ = other.learnCreature_;
            reviseCreature_ = other.reviseCreature_;
            learnDay_ = other.learnDay_;
            roleId_ = other.roleId_;
            todayStar_ = other.todayStar_;
            topicPracticeRight_ = other.topicPracticeRight_;
            topicPracticeWrong_ = other.topicPracticeWrong_;
            todayGarbage_ = other.todayGarbage_;
            topicPracticeToday_ = other.topicPracticeToday_;
            topicPracticeHistory_ = other.topicPracticeHistory_;
            learnTopicToday_ = other.learnTopicToday_;
            learnTopicHistory_ = other.learnTopicHistory_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Google.Protobuf.MessageParser<StudyReport> Parser { get { return _parser; } }

        /// <summary>
        /// Finds this type's schema by its position, 38, in the message list of
        /// RoleReflection.Descriptor, so that index has to match where this message sits in that
        /// descriptor.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
          get { return global::ROLE.RoleReflection.Descriptor.MessageTypes[38]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
          get { return Descriptor; }
        }

        /// <summary>
        /// Delegates to the copy constructor, so the clone is a full independent copy of all
        /// thirteen counters.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public StudyReport Clone() {
          return new StudyReport(this);
        }

        /// <summary>
        /// The as cast turns null, or an object of any other type, into null, which the typed
        /// overload then reports as unequal.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as StudyReport);
        }

        /// <summary>
        /// Null returns false before the same-reference shortcut. Otherwise every one of the
        /// thirteen properties must match, and the first difference returns false.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(StudyReport other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (LearnTime != other.LearnTime) return false;
          if (LearnCreature != other.LearnCreature) return false;
          if (ReviseCreature != other.ReviseCreature) return false;
          if (LearnDay != other.LearnDay) return false;
          if (RoleId != other.RoleId) return false;
          if (TodayStar != other.TodayStar) return false;
          if (TopicPracticeRight != other.TopicPracticeRight) return false;
          if (TopicPracticeWrong != other.TopicPracticeWrong) return false;
          if (TodayGarbage != other.TodayGarbage) return false;
          if (TopicPracticeToday != other.TopicPracticeToday) return false;
          if (TopicPracticeHistory != other.TopicPracticeHistory) return false;
          if (LearnTopicToday != other.LearnTopicToday) return false;
          if (LearnTopicHistory != other.LearnTopicHistory) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          // Starts at 1 and XORs in the hash of each nonzero field. Skipping zeros keeps the
          // result consistent with Equals, because equal messages have the same nonzero fields. An
          // all-zero report hashes to 1.
          int hash = 1;
          if (LearnTime != 0UL) hash ^= LearnTime.GetHashCode();
          if (LearnCreature != 0UL) hash ^= LearnCreature.GetHashCode();
          if (ReviseCreature != 0UL) hash ^= ReviseCreature.GetHashCode();
          if (LearnDay != 0UL) hash ^= LearnDay.GetHashCode();
          if (RoleId != 0UL) hash ^= RoleId.GetHashCode();
          if (TodayStar != 0UL) hash ^= TodayStar.GetHashCode();
          if (TopicPracticeRight != 0UL) hash ^= TopicPracticeRight.GetHashCode();
          if (TopicPracticeWrong != 0UL) hash ^= TopicPracticeWrong.GetHashCode();
          if (TodayGarbage != 0) hash ^= TodayGarbage.GetHashCode();
          if (TopicPracticeToday != 0UL) hash ^= TopicPracticeToday.GetHashCode();
          if (TopicPracticeHistory != 0UL) hash ^= TopicPracticeHistory.GetHashCode();
          if (LearnTopicToday != 0UL) hash ^= LearnTopicToday.GetHashCode();
          if (LearnTopicHistory != 0UL) hash ^= LearnTopicHistory.GetHashCode();
          return hash;
        }

        /// <summary>
        /// Renders the message as JSON through the library's diagnostic formatter, which is meant
        /// for logging and debugging rather than for exchange.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
        }

        /// <summary>
        /// Writes fields in ascending field-number order, each as a one-byte tag followed by its
        /// varint value. Zero fields are left out, so a report whose only nonzero field is RoleId =
        /// 7 becomes the two bytes 40, 7.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(Google.Protobuf.CodedOutputStream output) {
          if (LearnTime != 0UL) {
            output.WriteRawTag(8);
            output.WriteUInt64(LearnTime);
          }
          if (LearnCreature != 0UL) {
            output.WriteRawTag(16);
            output.WriteUInt64(LearnCreature);
          }
          if (ReviseCreature != 0UL) {
            output.WriteRawTag(24);
            output.WriteUInt64(ReviseCreature);
          }
          if (LearnDay != 0UL) {
            output.WriteRawTag(32);
            output.WriteUInt64(LearnDay);
          }
          if (RoleId != 0UL) {
            output.WriteRawTag(40);
            output.WriteUInt64(RoleId);
          }
          if (TodayStar != 0UL) {
            output.WriteRawTag(48);
            output.WriteUInt64(TodayStar);
          }
          if (TopicPracticeRight != 0UL) {
            output.WriteRawTag(56);
            output.WriteUInt64(TopicPracticeRight);
          }
          if (TopicPracticeWrong != 0UL) {
            output.WriteRawTag(64);
            output.WriteUInt64(TopicPracticeWrong);
          }
          // TodayGarbage is a uint, so it is compared with a plain 0 rather than 0UL, and it is
          // written with WriteUInt32.
          if (TodayGarbage != 0) {
            output.WriteRawTag(72);
            output.WriteUInt32(TodayGarbage);
          }
          if (TopicPracticeToday != 0UL) {
            output.WriteRawTag(80);
            output.WriteUInt64(TopicPracticeToday);
          }
          if (TopicPracticeHistory != 0UL) {
            output.WriteRawTag(88);
            output.WriteUInt64(TopicPracticeHistory);
          }
          if (LearnTopicToday != 0UL) {
            output.WriteRawTag(96);
            output.WriteUInt64(LearnTopicToday);
          }
          if (LearnTopicHistory != 0UL) {
            output.WriteRawTag(104);
            output.WriteUInt64(LearnTopicHistory);
          }
        }

        /// <summary>
        /// Must count exactly what WriteTo emits. It uses the same zero checks, adds one byte per
        /// tag because every tag here is below 128, and adds the varint length of each value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          if (LearnTime != 0UL) {
            // Varints carry seven bits per byte. For example, LearnTime = 300 needs 2 bytes and
            // adds 3 in total with its tag, while the largest ulong takes 10 bytes and adds 11.
            size += 1 + pb::CodedOutputStream.ComputeUInt64Size(LearnTime);
          }
          if (LearnCreature != 0UL) {
            size += 1 + pb::CodedOutputStream.ComputeUInt64Size(LearnCreature);
          }
          if (ReviseCreature != 0UL) {
            size += 1 + pb::CodedOutputStream.ComputeUInt64Size(ReviseCreature);
          }
          if (LearnDay != 0UL) {
            size += 1 + pb::CodedOutputStream.ComputeUInt64Size(LearnDay);
          }
          if (RoleId != 0UL) {
            size += 1 + pb::CodedOutputStream.ComputeUInt64Size(RoleId);
          }
          if (TodayStar != 0UL) {
            size += 1 + pb::CodedOutputStream.ComputeUInt64Size(TodayStar);
          }
          if (TopicPracticeRight != 0UL) {
            size += 1 + pb::CodedOutputStream.ComputeUInt64Size(TopicPracticeRight);
          }
          if (TopicPracticeWrong != 0UL) {
            size += 1 + pb::CodedOutputStream.ComputeUInt64Size(TopicPracticeWrong);
          }
          if (TodayGarbage != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(TodayGarbage);
          }
          if (TopicPracticeToday != 0UL) {
            size += 1 + pb::CodedOutputStream.ComputeUInt64Size(TopicPracticeToday);
          }
          if (TopicPracticeHistory != 0UL) {
            size += 1 + pb::CodedOutputStream.ComputeUInt64Size(TopicPracticeHistory);
          }
          if (LearnTopicToday != 0UL) {
            size += 1 + pb::CodedOutputStream.ComputeUInt64Size(LearnTopicToday);
          }
          if (LearnTopicHistory != 0UL) {
            size += 1 + pb::CodedOutputStream.ComputeUInt64Size(LearnTopicHistory);
          }
          // An all-zero report has size 0, matching WriteTo writing nothing for it.
          return size;
        }

        /// <summary>
        /// Merges field by field, and only nonzero values in other overwrite this message, so a
        /// zero in other cannot clear a counter. With this.LearnDay = 5 and other.LearnDay = 0, the
        /// result keeps 5.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(StudyReport other) {
          // A null source leaves this message unchanged instead of throwing.
          if (other == null) {
            return;
          }
          if (other.LearnTime != 0UL) {
            LearnTime = other.LearnTime;
          }
          if (other.LearnCreature != 0UL) {
            LearnCreature = other.LearnCreature;
          }
          if (other.ReviseCreature != 0UL) {
            ReviseCreature = other.ReviseCreature;
          }
          if (other.LearnDay != 0UL) {
            LearnDay = other.LearnDay;
          }
          if (other.RoleId != 0UL) {
            RoleId = other.RoleId;
          }
          if (other.TodayStar != 0UL) {
            TodayStar = other.TodayStar;
          }
          if (other.TopicPracticeRight != 0UL) {
            TopicPracticeRight = other.TopicPracticeRight;
          }
          if (other.TopicPracticeWrong != 0UL) {
            TopicPracticeWrong = other.TopicPracticeWrong;
          }
          if (other.TodayGarbage != 0) {
            TodayGarbage = other.TodayGarbage;
          }
          if (other.TopicPracticeToday != 0UL) {
            TopicPracticeToday = other.TopicPracticeToday;
          }
          if (other.TopicPracticeHistory != 0UL) {
            TopicPracticeHistory = other.TopicPracticeHistory;
          }
          if (other.LearnTopicToday != 0UL) {
            LearnTopicToday = other.LearnTopicToday;
          }
          if (other.LearnTopicHistory != 0UL) {
            LearnTopicHistory = other.LearnTopicHistory;
          }
        }

        /// <summary>
        /// Reads tag after tag and assigns the matching property. A field that appears twice keeps
        /// its last value, and fields absent from the input keep whatever this instance already
        /// held.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          // ReadTag returns 0 at the end of the input, which ends the loop.
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              // Any tag not listed is skipped and its data dropped. This includes a known field
              // number sent with another wire type: field 1 sent length-delimited arrives as tag
              // 10, not 8.
              default:
                input.SkipLastField();
                break;
              case 8: {
                LearnTime = input.ReadUInt64();
                break;
              }
              case 16: {
                LearnCreature = input.ReadUInt64();
                break;
              }
              case 24: {
                ReviseCreature = input.ReadUInt64();
                break;
              }
              case 32: {
                LearnDay = input.ReadUInt64();
                break;
              }
              case 40: {
                RoleId = input.ReadUInt64();
                break;
              }
              case 48: {
                TodayStar = input.ReadUInt64();
                break;
              }
              case 56: {
                TopicPracticeRight = input.ReadUInt64();
                break;
              }
              case 64: {
                TopicPracticeWrong = input.ReadUInt64();
                break;
              }
              // Reads field 9 as a 32-bit varint to match its uint property.
              case 72: {
                TodayGarbage = input.ReadUInt32();
                break;
              }
              case 80: {
                TopicPracticeToday = input.ReadUInt64();
                break;
              }
              case 88: {
                TopicPracticeHistory = input.ReadUInt64();
                break;
              }
              case 96: {
                LearnTopicToday = input.ReadUInt64();
                break;
              }
              // Field 13 is the highest number handled here, so any higher field number reaches
              // the default case and is skipped.
              case 104: {
                LearnTopicHistory = input.ReadUInt64();
                break;
              }
            }
          }
        }
    }
}
