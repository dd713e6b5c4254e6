// Stand-in for the game server's question fights, the deep-sea boss and the ocean-land battle ("_B" messages): questions from the game's DeepseaQuestions table, the players' and bots' answers, the boss's hp and the two teams' result.
using System;
using System.Collections.Generic;
using System.Threading;
using CLIENT;
using QUESTION;

namespace ServerStandIn
{
    public partial class GameServer
    {
        /// <summary>
        /// Questions of one fight; a right answer hurts the boss by 10 for each place it is ahead
        /// of the last (40, 30, 20, 10), and the boss has half of what all right answers can do.
        /// </summary>
        public const int QuizQuestions = 3;
        public const int QuizMaxHp = QuizQuestions * 100 / 2;

        /// <summary>
        /// The fight's timing: the start shows for the first seven seconds (DeepSeaBossPanel's
        /// banner ends at 6.5 s), the client takes answers for 11.5 s, then shows them for 3.
        /// </summary>
        private const int FirstQuestionMs = 7000;
        private const int AnswerMs = 12000;
        private const int ShowMs = 3000;

        private const int StepWait = 1;
        private const int StepAnswer = 2;
        private const int StepShow = 3;
        private const int StepSettled = 4;

        private static bool IsLand(MatchRoom room)
        {
            return room.SceneId == 20304;
        }

        private static GAME_MSG_ID Id(MatchRoom room, GAME_MSG_ID boss, GAME_MSG_ID land)
        {
            return IsLand(room) ? land : boss;
        }

        private void QuizLoaded(MatchRoom room)
        {
            foreach (MatchSeat player in room.Players())
            {
                if (!player.Loaded)
                {
                    return;
                }
            }
            if (room.Step != 0)
            {
                return;
            }
            room.Step = StepWait;
            room.MaxHp = QuizMaxHp;
            room.Start = DateTime.UtcNow;
            room.NextAt = room.Start.AddMilliseconds(FirstQuestionMs);
            SendAll(room, Id(room, GAME_MSG_ID.NotifyQuestionInfo, GAME_MSG_ID.NotifyQuestionInfoB), QuizInfo(room));
            room.Timer = new Timer(_ => QuizTick(room), null, 100, 100);
        }

        private void QuizTick(MatchRoom room)
        {
            lock (room)
            {
                DateTime now = DateTime.UtcNow;
                if (room.Step == StepAnswer)
                {
                    foreach (MatchSeat seat in room.Seats)
                    {
                        if (seat.Role == null && now >= seat.AnswerAt)
                        {
                            Answer(room, seat, seat.BotAnswer);
                        }
                    }
                }
                if (now < room.NextAt)
                {
                    return;
                }
                if (room.Step == StepAnswer)
                {
                    EndQuestion(room, now);
                }
                else if (room.Step == StepWait || room.Step == StepShow)
                {
                    if (room.Hurt >= room.MaxHp || room.Asked >= QuizQuestions)
                    {
                        SettleQuiz(room);
                    }
                    else
                    {
                        Ask(room, now);
                    }
                }
            }
        }

        private QuestionInfo QuizInfo(MatchRoom room)
        {
            QuestionInfo info = new QuestionInfo();
            info.BeginTime = Millis(room.Start);
            info.MaxHp = room.MaxHp;
            info.CurHp = Math.Max(0, room.MaxHp - room.Hurt);
            info.QuestionMax = QuizQuestions;
            info.QuestionCur = room.Asked;
            info.Question = room.Question;
            info.Step = room.Step;
            foreach (MatchSeat seat in room.Seats)
            {
                QuestionPlayer player = new QuestionPlayer();
                player.Id = seat.Id;
                player.Player = seat.Surface;
                player.Score = seat.Score;
                info.Player.Add(player);
            }
            return info;
        }

        /// <summary>
        /// The next question: a DeepseaQuestions row and one of its four creatures as the answer.
        /// Each bot answers at some time of the answer window, right or wrong by chance.
        /// </summary>
        private void Ask(MatchRoom room, DateTime now)
        {
            List<Dictionary<string, string>> rows = m_world.Table("DeepseaQuestions");
            Dictionary<string, string> row = rows[room.Random.Next(rows.Count)];
            room.Question = int.Parse(row["ID"]);
            room.RightCreature = int.Parse(row["Creature" + room.Random.Next(1, 5)]);
            room.Asked++;
            room.RightOrder = 0;
            room.Step = StepAnswer;
            room.NextAt = now.AddMilliseconds(AnswerMs);
            foreach (MatchSeat seat in room.Seats)
            {
                seat.Answer = 0;
                seat.AnswerAt = now.AddMilliseconds(room.Random.Next(2000, AnswerMs - 3000));
                seat.BotAnswer = room.Random.Next(2) == 0 ? room.RightCreature : int.Parse(row["Creature" + room.Random.Next(1, 5)]);
            }
            SendQuestion question = new SendQuestion();
            question.Question = room.Question;
            question.Answer = room.RightCreature;
            SendAll(room, Id(room, GAME_MSG_ID.NotifySendQuestion, GAME_MSG_ID.NotifySendQuestionB), question);
        }

        private void Answer(MatchRoom room, MatchSeat seat, int answer)
        {
            if (room.Step != StepAnswer || seat.Answer != 0)
            {
                return;
            }
            seat.Answer = answer;
            ShowAnswer show = new ShowAnswer();
            show.Id = (uint)seat.Id;
            show.Answer = answer;
            show.Right = answer == room.RightCreature;
            if (show.Right)
            {
                room.RightOrder++;
                show.Sort = room.RightOrder;
                show.Hurt = 10 * (MatchRoom.Places + 1 - room.RightOrder);
                seat.Score += show.Hurt;
                seat.Right++;
                room.Hurt += show.Hurt;
            }
            else
            {
                seat.Wrong++;
            }
            show.Score = seat.Score;
            SendAll(room, Id(room, GAME_MSG_ID.NotifyAnswerQuestion, GAME_MSG_ID.NotifyAnswerQuestionB), show);
        }

        private void PlayerAnswer(StandInRole role, int answer)
        {
            MatchRoom room = role.Match;
            if (room == null)
            {
                return;
            }
            lock (room)
            {
                Answer(room, room.Seats.Find(s => s.Role == role), answer);
            }
        }

        /// <summary>
        /// The answer window closes; no answer counts as a wrong one. After the answers have been
        /// shown comes the next question, or the result once the boss is beaten or all are asked.
        /// </summary>
        private void EndQuestion(MatchRoom room, DateTime now)
        {
            room.Step = StepShow;
            room.NextAt = now.AddMilliseconds(ShowMs);
            foreach (MatchSeat seat in room.Seats)
            {
                if (seat.Answer == 0)
                {
                    seat.Wrong++;
                }
            }
        }

        /// <summary>
        /// Places 0 and 1 are one team, 2 and 3 the other; the team with more points wins (both
        /// on a draw). The fight is won when the boss is beaten.
        /// </summary>
        private void SettleQuiz(MatchRoom room)
        {
            room.Step = StepSettled;
            room.Timer.Dispose();
            int[] teams = new int[2];
            foreach (MatchSeat seat in room.Seats)
            {
                teams[seat.Id / 2] += seat.Score;
            }
            Settle settle = new Settle();
            settle.Win = room.Hurt >= room.MaxHp;
            foreach (MatchSeat seat in room.Seats)
            {
                SettleData data = new SettleData();
                data.Id = seat.Id;
                data.Right = seat.Right;
                data.Wrong = seat.Wrong;
                data.Score = seat.Score;
                data.Win = teams[seat.Id / 2] >= teams[1 - seat.Id / 2];
                settle.Data.Add(data);
            }
            SendAll(room, Id(room, GAME_MSG_ID.NotifyQuestionFbSettle, GAME_MSG_ID.NotifyQuestionFbSettleB), settle);
        }
    }
}
