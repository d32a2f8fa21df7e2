using System.Collections.Generic;
using com.proto;

/// <summary>
/// A clan: the player's own (UserModel.clan, with its members) or a row of a clan search.
/// </summary>
public class UserClanModel
{
	public int clanId;
	public string nameClan;
	public string sloganClan;
	public int levelClan;
	public long expClan;
	public int numbMember;
	public int idFlag;
	public long medal;
	// the player's CLAN_POSITION
	public int position;
	// join rule as ClanSetting sends it: type and trophies needed
	public int typeJoin;
	public int cupJoin;
	// seconds until the next check-in
	public TimeStruct timeMuster;
	public List<MemberClanModel> listMemberClan = new List<MemberClanModel>();

	public bool CanAcceptOrRejectRequestJoin
	{
		get { return position >= CLAN_POSITION.CO_LEADER; }
	}

	public void SetDataRule(List<long> rule)
	{
		if (rule.Count > 1) {
			typeJoin = (int)rule[0];
			cupJoin = (int)rule[1];
		}
	}

	/// <summary>
	/// A member row of reply CLAN_LIST_MEMBER; infor: [0] VIP, [4] position, [10] dedication,
	/// [11] check-ins. isMember false marks a request to join.
	/// </summary>
	public MemberClanModel ParseInfoMember(ProtoUser u, bool isMember)
	{
		MemberClanModel m = new MemberClanModel();
		m.idUser = u.id;
		m.name = u.name;
		m.avatar.setData(u.avatar.ToArray());
		m.level = u.lvl;
		m.exp = u.exp;
		m.trophy = u.trophy;
		m.rank = u.rank;
		m.online = (int)u.online;
		m.status = m.online == 1 ? "Online" : "Offline for " + Timer.getTimeDisplay(u.online);
		m.type_member = isMember ? 0 : 1;
		if (u.infor.Count > 0) {
			m.VIP = (int)u.infor[0];
		}
		if (u.infor.Count > 4) {
			m.position = (int)u.infor[4];
		}
		if (u.infor.Count > 11) {
			m.dedication = u.infor[10];
			m.numbMuster = (int)u.infor[11];
		}
		return m;
	}

	// adds the member, or replaces the one with the same id
	public void AddMember(MemberClanModel m)
	{
		int i = listMemberClan.FindIndex(o => o.idUser == m.idUser);
		if (i >= 0) {
			listMemberClan[i] = m;
		} else {
			listMemberClan.Add(m);
		}
	}

	public MemberClanModel GetMemberById(long idUser)
	{
		return listMemberClan.Find(m => m.idUser == idUser);
	}

	public void RemoveMember(long idUser)
	{
		numbMember -= listMemberClan.RemoveAll(m => m.idUser == idUser);
	}

	// members by position, leader first
	public List<object> GetListMemberPool()
	{
		List<MemberClanModel> sorted = new List<MemberClanModel>(listMemberClan);
		sorted.Sort((a, b) => b.position.CompareTo(a.position));
		return new List<object>(sorted);
	}

	// the player left the clan
	public void Reset()
	{
		clanId = 0;
		nameClan = string.Empty;
		sloganClan = string.Empty;
		levelClan = 0;
		expClan = 0;
		numbMember = 0;
		idFlag = 0;
		medal = 0;
		position = CLAN_POSITION.MEMBER;
		typeJoin = 0;
		cupJoin = 0;
		timeMuster = 0;
		listMemberClan.Clear();
	}
}
