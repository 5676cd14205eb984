// Game server stand-in: the arena. Every account that opens the arena is a member and a target for
// the others. An attack costs a ticket (MaxTickets, one back every TicketMillis); a win takes a tenth
// of the target's red-gift balance into the attacker's wallet, and both sides keep the record.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LitJson;
using RedArena;

namespace GameServer
{
    public class ArenaService
    {
        private const int MaxTickets = 5;
        private const long TicketMillis = 30 * 60 * 1000;
        private const int MaxTargets = 10;
        private const double SnatchRate = 0.1;

        /// <summary>The chance that an attack wins, 0 to 1.</summary>
        private const double WinChance = 0.5;

        /// <summary>One attack as one side keeps it: the other side, the amount and the result (0 loss, 1 win).</summary>
        private class Record
        {
            public int id;
            public int userId;
            public double amount;
            public int state;
        }

        private class Member
        {
            public int userId;
            public int tickets = MaxTickets;
            /// <summary>When the ticket now coming started to regrow.</summary>
            public long ticketClock;
            public int totalAttacks;
            /// <summary>Newest first.</summary>
            public readonly List<Record> attackRecords = new List<Record>();
            public readonly List<Record> defenseRecords = new List<Record>();
        }

        private readonly Dictionary<int, Member> _members = new Dictionary<int, Member>();
        private readonly Random _random = new Random();
        private readonly RedGiftService _redGift;
        private int _nextRecordId = 1;

        public ArenaService(RedGiftService redGift)
        {
            _redGift = redGift;
        }

        public void Register(Dispatcher dispatcher)
        {
            dispatcher.On(ArenaConfiguration.arena_getInfo, true, GetInfo);
            dispatcher.On(ArenaConfiguration.arena_attack, true, Attack);
        }

        /// <summary>The account's member, made on first use, with the tickets due given back.</summary>
        private Member MemberOf(int userId)
        {
            Member member;
            if (!_members.TryGetValue(userId, out member))
            {
                member = new Member {userId = userId};
                _members[userId] = member;
            }

            while (member.tickets < MaxTickets && SystemService.CurrentTimeMillis() >= member.ticketClock + TicketMillis)
            {
                member.tickets++;
                member.ticketClock += TicketMillis;
            }

            return member;
        }

        private double Balance(int userId)
        {
            return _redGift.WalletOf(userId).balance;
        }

        private double Snatch(double balance)
        {
            return Math.Round(balance * SnatchRate, 2);
        }

        /// <summary>A row: {id, userId, balance, bonus, loss, state}; balance is the user's now.</summary>
        private JsonData Row(int id, int userId, double bonus, double loss, int state)
        {
            var row = Json.Object();
            row["id"] = id;
            row["userId"] = userId;
            row["balance"] = Balance(userId);
            row["bonus"] = bonus;
            row["loss"] = loss;
            row["state"] = state;
            return row;
        }

        /// <summary>reply: {tickets, nextTicketTime (ms, 0 when full), totalAttacks, targets, defenseRecords,
        /// attackRecords}; the targets are the other members with the most balance, state -1.</summary>
        private void GetInfo(Request request, JsonData data)
        {
            var me = MemberOf(request.account.userId);
            var targets = Json.Array(_members.Keys.Where(id => id != me.userId).OrderByDescending(Balance).Take(MaxTargets)
                .Select(userId => Row(userId, userId, Snatch(Balance(userId)), 0, -1)));
            var defenseRecords = Json.Array(me.defenseRecords.Select(record => Row(record.id, record.userId, 0, record.amount, record.state)));
            var attackRecords = Json.Array(me.attackRecords.Select(record => Row(record.id, record.userId, record.amount, 0, record.state)));

            var reply = Json.Object();
            reply["tickets"] = me.tickets;
            reply["nextTicketTime"] = me.tickets < MaxTickets ? me.ticketClock + TicketMillis : 0;
            reply["totalAttacks"] = me.totalAttacks;
            reply["targets"] = targets;
            reply["defenseRecords"] = defenseRecords;
            reply["attackRecords"] = attackRecords;
            request.Reply(ArenaConfiguration.arena_getInfo, reply);
        }

        /// <summary>data: {recordType, targetId}: 0 and a member's user id, or 1 and one of the account's
        /// defense records (its attacker is attacked). reply: {record} (the attack record), then the info.</summary>
        private void Attack(Request request, JsonData data)
        {
            var me = MemberOf(request.account.userId);
            int recordType = int.Parse(Json.Str(data, "recordType") ?? "0", CultureInfo.InvariantCulture);
            int targetId = int.Parse(Json.Str(data, "targetId") ?? "0", CultureInfo.InvariantCulture);
            if (recordType == 1)
            {
                var defense = me.defenseRecords.FirstOrDefault(r => r.id == targetId);
                targetId = defense == null ? 0 : defense.userId;
            }

            if (targetId == me.userId || !_members.ContainsKey(targetId))
            {
                request.Error("BAD_REQUEST", "No such target.", ArenaConfiguration.arena_attack);
                return;
            }

            if (me.tickets == 0)
            {
                request.Error("no_ticket", "挑战券不足", ArenaConfiguration.arena_attack);
                return;
            }

            if (me.tickets == MaxTickets)
            {
                me.ticketClock = SystemService.CurrentTimeMillis();
            }

            me.tickets--;
            int state = _random.NextDouble() < WinChance ? 1 : 0;
            double amount = state == 1 ? Snatch(Balance(targetId)) : 0;
            var loser = _redGift.WalletOf(targetId);
            loser.balance = Math.Round(loser.balance - amount, 2);
            var winner = _redGift.WalletOf(me.userId);
            winner.balance = Math.Round(winner.balance + amount, 2);
            me.totalAttacks += state;

            var attack = new Record {id = _nextRecordId++, userId = targetId, amount = amount, state = state};
            me.attackRecords.Insert(0, attack);
            MemberOf(targetId).defenseRecords.Insert(0, new Record {id = attack.id, userId = me.userId, amount = amount, state = state});

            var reply = Json.Object();
            reply["record"] = Row(attack.id, targetId, amount, 0, state);
            request.Reply(ArenaConfiguration.arena_attack, reply);
            GetInfo(request, data);
        }
    }
}
