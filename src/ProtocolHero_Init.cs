/*
 * Registers the hero message types and maps their full names back to System.Type values. Init
 * calls Factory.Init on every hero request, acknowledgement and rejection type. GetType turns a
 * namespace-qualified name such as "WD_ProtocolHero.CGS_HERO_COMPOSE_REQ" into the matching type
 * through a fixed switch. The two methods share no state, but both list the same 42 types in the
 * same order, so keeping them in step means editing both. Names are matched exactly as written,
 * including the unusual prefixes on two of the replies.
 */
using System;
using System.Collections.Generic;
using ReaL;

/// <summary>
/// Every member that does work is static; the public constructor does nothing, so an instance
/// carries no state and none is needed to call Init or GetType.
/// </summary>
public class ProtocolHero_Init {

  private static Dictionary<string, int>
    gProtocolWeight =
      new Dictionary<string, int>()
      {
    };

  public ProtocolHero_Init() {
  }

  /// <summary>
  /// Calls Factory.Init once for each of the 42 hero message types. There are 14 operations, from
  /// LEVEUP to RECOVERY, and each is listed as request, then acknowledgement, then rejection.
  /// Calling Init again repeats every factory call, and what that does depends on each type's own
  /// Factory.Init.
  /// </summary>
  public static void Init() {
    WD_ProtocolHero.CGS_HERO_LEVEUP_REQ.Factory.Init();

    // The acknowledgement and rejection for LEVEUP carry the GCS prefix, while every other reply
    // here uses GSC. The names must be written exactly this way here and in GetType.
    WD_ProtocolHero.GCS_HERO_LEVEUP_ACK.Factory.Init();

    WD_ProtocolHero.GCS_HERO_LEVEUP_NAK.Factory.Init();

    WD_ProtocolHero.CGS_HERO_COMPOSE_REQ.Factory.Init();

    WD_ProtocolHero.GSC_HERO_COMPOSE_ACK.Factory.Init();

    WD_ProtocolHero.GSC_HERO_COMPOSE_NAK.Factory.Init();

    WD_ProtocolHero.CGS_HERO_STRENGTH_REQ.Factory.Init();

    WD_ProtocolHero.GSC_HERO_STRENGTH_ACK.Factory.Init();

    WD_ProtocolHero.GSC_HERO_STRENGTH_NAK.Factory.Init();

    WD_ProtocolHero.CGS_HERO_EVOLUTION_REQ.Factory.Init();

    WD_ProtocolHero.GSC_HERO_EVOLUTION_ACK.Factory.Init();

    WD_ProtocolHero.GSC_HERO_EVOLUTION_NAK.Factory.Init();

    WD_ProtocolHero.CGS_HERO_TRANSCENDENCE_REQ.Factory.Init();

    WD_ProtocolHero.GSC_HERO_TRANSCENDENCE_ACK.Factory.Init();

    WD_ProtocolHero.GSC_HERO_TRANSCENDENCE_NAK.Factory.Init();

    WD_ProtocolHero.CGS_REGISTER_TEAM_SLOT_REQ.Factory.Init();

    WD_ProtocolHero.GSC_REGISTER_TEAM_SLOT_ACK.Factory.Init();

    WD_ProtocolHero.GSC_REGISTER_TEAM_SLOT_NAK.Factory.Init();

    WD_ProtocolHero.CGS_CLEAR_TEAM_SLOT_REQ.Factory.Init();

    WD_ProtocolHero.GSC_CLEAR_TEAM_SLOT_ACK.Factory.Init();

    WD_ProtocolHero.GSC_CLEAR_TEAM_SLOT_NAK.Factory.Init();

    WD_ProtocolHero.CGS_CHANGE_LEADER_REQ.Factory.Init();

    WD_ProtocolHero.GSC_CHANGE_LEADER_ACK.Factory.Init();

    WD_ProtocolHero.GSC_CHANGE_LEADER_NAK.Factory.Init();

    WD_ProtocolHero.CGS_REGISTER_ALTAR_HERO_REQ.Factory.Init();

    WD_ProtocolHero.GSC_REGISTER_ALTAR_HERO_ACK.Factory.Init();

    WD_ProtocolHero.GSC_REGISTER_ALTAR_HERO_NAK.Factory.Init();

    WD_ProtocolHero.CGS_CANCEL_ALTAR_HERO_REQ.Factory.Init();

    WD_ProtocolHero.GSC_CANCEL_ALTAR_HERO_ACK.Factory.Init();

    WD_ProtocolHero.GSC_CANCEL_ALTAR_HERO_NAK.Factory.Init();

    WD_ProtocolHero.CGS_HERO_DECOMPOSITION_REQ.Factory.Init();

    WD_ProtocolHero.GSC_HERO_DECOMPOSITION_ACK.Factory.Init();

    WD_ProtocolHero.GSC_HERO_DECOMPOSITION_NAK.Factory.Init();

    WD_ProtocolHero.CGS_REGISTER_KEEPER_REQ.Factory.Init();

    WD_ProtocolHero.GSC_REGISTER_KEEPER_ACK.Factory.Init();

    WD_ProtocolHero.GSC_REGISTER_KEEPER_NAK.Factory.Init();

    WD_ProtocolHero.CGS_CANCEL_KEEPER_REQ.Factory.Init();

    WD_ProtocolHero.GSC_CANCEL_KEEPER_ACK.Factory.Init();

    WD_ProtocolHero.GSC_CANCEL_KEEPER_NAK.Factory.Init();

    WD_ProtocolHero.CGS_HERO_RECOVERY_REQ.Factory.Init();

    WD_ProtocolHero.GSC_HERO_RECOVERY_ACK.Factory.Init();

    // Last group in the list. A new hero message type needs its own Factory.Init line above this
    // one and a matching case in GetType.
    WD_ProtocolHero.GSC_HERO_RECOVERY_NAK.Factory.Init();
  }

  /// <summary>
  /// Maps a fully qualified message name to its type by exact, case-sensitive string match. The
  /// namespace prefix is required, so "CGS_HERO_LEVEUP_REQ" on its own falls to the default and
  /// yields null. A null argument also reaches the default branch and prints "no type " with
  /// nothing after it.
  /// </summary>
  public static System.Type GetType(string type_name) {
    Type ret = null;
    // Every case label is a distinct string, so the order of the cases does not change which type
    // is returned.
    switch (type_name) {
    case "WD_ProtocolHero.CGS_HERO_LEVEUP_REQ":
      ret = typeof(WD_ProtocolHero.CGS_HERO_LEVEUP_REQ);
      break;
    // Matches only the GCS spelling. "WD_ProtocolHero.GSC_HERO_LEVEUP_ACK" would reach the default
    // branch and return null.
    case "WD_ProtocolHero.GCS_HERO_LEVEUP_ACK":
      ret = typeof(WD_ProtocolHero.GCS_HERO_LEVEUP_ACK);
      break;
    case "WD_ProtocolHero.GCS_HERO_LEVEUP_NAK":
      ret = typeof(WD_ProtocolHero.GCS_HERO_LEVEUP_NAK);
      break;
    case "WD_ProtocolHero.CGS_HERO_COMPOSE_REQ":
      ret = typeof(WD_ProtocolHero.CGS_HERO_COMPOSE_REQ);
      break;
    case "WD_ProtocolHero.GSC_HERO_COMPOSE_ACK":
      ret = typeof(WD_ProtocolHero.GSC_HERO_COMPOSE_ACK);
      break;
    case "WD_ProtocolHero.GSC_HERO_COMPOSE_NAK":
      ret = typeof(WD_ProtocolHero.GSC_HERO_COMPOSE_NAK);
      break;
    case "WD_ProtocolHero.CGS_HERO_STRENGTH_REQ":
      ret = typeof(WD_ProtocolHero.CGS_HERO_STRENGTH_REQ);
      break;
    case "WD_ProtocolHero.GSC_HERO_STRENGTH_ACK":
      ret = typeof(WD_ProtocolHero.GSC_HERO_STRENGTH_ACK);
      break;
    case "WD_ProtocolHero.GSC_HERO_STRENGTH_NAK":
      ret = typeof(WD_ProtocolHero.GSC_HERO_STRENGTH_NAK);
      break;
    case "WD_ProtocolHero.CGS_HERO_EVOLUTION_REQ":
      ret = typeof(WD_ProtocolHero.CGS_HERO_EVOLUTION_REQ);
      break;
    case "WD_ProtocolHero.GSC_HERO_EVOLUTION_ACK":
      ret = typeof(WD_ProtocolHero.GSC_HERO_EVOLUTION_ACK);
      break;
    case "WD_ProtocolHero.GSC_HERO_EVOLUTION_NAK":
      ret = typeof(WD_ProtocolHero.GSC_HERO_EVOLUTION_NAK);
      break;
    case "WD_ProtocolHero.CGS_HERO_TRANSCENDENCE_REQ":
      ret = typeof(WD_ProtocolHero.CGS_HERO_TRANSCENDENCE_REQ);
      break;
    case "WD_ProtocolHero.GSC_HERO_TRANSCENDENCE_ACK":
      ret = typeof(WD_ProtocolHero.GSC_HERO_TRANSCENDENCE_ACK);
      break;
    case "WD_ProtocolHero.GSC_HERO_TRANSCENDENCE_NAK":
      ret = typeof(WD_ProtocolHero.GSC_HERO_TRANSCENDENCE_NAK);
      break;
    case "WD_ProtocolHero.CGS_REGISTER_TEAM_SLOT_REQ":
      ret = typeof(WD_ProtocolHero.CGS_REGISTER_TEAM_SLOT_REQ);
      break;
    case "WD_ProtocolHero.GSC_REGISTER_TEAM_SLOT_ACK":
      ret = typeof(WD_ProtocolHero.GSC_REGISTER_TEAM_SLOT_ACK);
      break;
    case "WD_ProtocolHero.GSC_REGISTER_TEAM_SLOT_NAK":
      ret = typeof(WD_ProtocolHero.GSC_REGISTER_TEAM_SLOT_NAK);
      break;
    case "WD_ProtocolHero.CGS_CLEAR_TEAM_SLOT_REQ":
      ret = typeof(WD_ProtocolHero.CGS_CLEAR_TEAM_SLOT_REQ);
      break;
    case "WD_ProtocolHero.GSC_CLEAR_TEAM_SLOT_ACK":
      ret = typeof(WD_ProtocolHero.GSC_CLEAR_TEAM_SLOT_ACK);
      break;
    case "WD_ProtocolHero.GSC_CLEAR_TEAM_SLOT_NAK":
      ret = typeof(WD_ProtocolHero.GSC_CLEAR_TEAM_SLOT_NAK);
      break;
    case "WD_ProtocolHero.CGS_CHANGE_LEADER_REQ":
      ret = typeof(WD_ProtocolHero.CGS_CHANGE_LEADER_REQ);
      break;
    case "WD_ProtocolHero.GSC_CHANGE_LEADER_ACK":
      ret = typeof(WD_ProtocolHero.GSC_CHANGE_LEADER_ACK);
      break;
    case "WD_ProtocolHero.GSC_CHANGE_LEADER_NAK":
      ret = typeof(WD_ProtocolHero.GSC_CHANGE_LEADER_NAK);
      break;
    case "WD_ProtocolHero.CGS_REGISTER_ALTAR_HERO_REQ":
      ret = typeof(WD_ProtocolHero.CGS_REGISTER_ALTAR_HERO_REQ);
      break;
    case "WD_ProtocolHero.GSC_REGISTER_ALTAR_HERO_ACK":
      ret = typeof(WD_ProtocolHero.GSC_REGISTER_ALTAR_HERO_ACK);
      break;
    case "WD_ProtocolHero.GSC_REGISTER_ALTAR_HERO_NAK":
      ret = typeof(WD_ProtocolHero.GSC_REGISTER_ALTAR_HERO_NAK);
      break;
    case "WD_ProtocolHero.CGS_CANCEL_ALTAR_HERO_REQ":
      ret = typeof(WD_ProtocolHero.CGS_CANCEL_ALTAR_HERO_REQ);
      break;
    case "WD_ProtocolHero.GSC_CANCEL_ALTAR_HERO_ACK":
      ret = typeof(WD_ProtocolHero.GSC_CANCEL_ALTAR_HERO_ACK);
      break;
    case "WD_ProtocolHero.GSC_CANCEL_ALTAR_HERO_NAK":
      ret = typeof(WD_ProtocolHero.GSC_CANCEL_ALTAR_HERO_NAK);
      break;
    case "WD_ProtocolHero.CGS_HERO_DECOMPOSITION_REQ":
      ret = typeof(WD_ProtocolHero.CGS_HERO_DECOMPOSITION_REQ);
      break;
    case "WD_ProtocolHero.GSC_HERO_DECOMPOSITION_ACK":
      ret = typeof(WD_ProtocolHero.GSC_HERO_DECOMPOSITION_ACK);
      break;
    case "WD_ProtocolHero.GSC_HERO_DECOMPOSITION_NAK":
      ret = typeof(WD_ProtocolHero.GSC_HERO_DECOMPOSITION_NAK);
      break;
    case "WD_ProtocolHero.CGS_REGISTER_KEEPER_REQ":
      ret = typeof(WD_ProtocolHero.CGS_REGISTER_KEEPER_REQ);
      break;
    case "WD_ProtocolHero.GSC_REGISTER_KEEPER_ACK":
      ret = typeof(WD_ProtocolHero.GSC_REGISTER_KEEPER_ACK);
      break;
    case "WD_ProtocolHero.GSC_REGISTER_KEEPER_NAK":
      ret = typeof(WD_ProtocolHero.GSC_REGISTER_KEEPER_NAK);
      break;
    case "WD_ProtocolHero.CGS_CANCEL_KEEPER_REQ":
      ret = typeof(WD_ProtocolHero.CGS_CANCEL_KEEPER_REQ);
      break;
    case "WD_ProtocolHero.GSC_CANCEL_KEEPER_ACK":
      ret = typeof(WD_ProtocolHero.GSC_CANCEL_KEEPER_ACK);
      break;
    case "WD_ProtocolHero.GSC_CANCEL_KEEPER_NAK":
      ret = typeof(WD_ProtocolHero.GSC_CANCEL_KEEPER_NAK);
      break;
    case "WD_ProtocolHero.CGS_HERO_RECOVERY_REQ":
      ret = typeof(WD_ProtocolHero.CGS_HERO_RECOVERY_REQ);
      break;
    case "WD_ProtocolHero.GSC_HERO_RECOVERY_ACK":
      ret = typeof(WD_ProtocolHero.GSC_HERO_RECOVERY_ACK);
      break;
    case "WD_ProtocolHero.GSC_HERO_RECOVERY_NAK":
      ret = typeof(WD_ProtocolHero.GSC_HERO_RECOVERY_NAK);
      break;
    // Unknown names do not throw, so callers must handle the null that comes back.
    default:
      // Writes to standard output instead of raising an error, so a misspelled name shows up only
      // in the console log.
      Console.WriteLine("no type " + type_name);
      break;
    }
    // ret stays null only when the default branch ran, since every case assigns a non-null typeof
    // result.
    return ret;
  }
}
