/*
 * Keeps numeric game values in memory in a scrambled form behind integer handles. NFreeSV holds
 * one encoded value plus a check byte and supplies the encode, decode and check routines: a fixed
 * bit permutation followed by an XOR with the handle. NFreeSVWrapper owns the static map from
 * handle to NFreeSV and hands out handles from 1 upward. It offers set, get, add and subtract for
 * int, long, float and double, decoding and re-encoding on every change. The typed classes at the
 * end each create one handle when constructed, route get, set, add and sub through the wrapper,
 * and release the handle in their finalizer.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Threading;

namespace NFreeSV
{
    /// <summary>
    /// One stored slot. m_nRealValue holds the encoded bits, with 4-byte values widened into the
    /// long. m_nParity holds the check byte computed from those encoded bits.
    /// </summary>
    public class NFreeSV
    {
        public byte m_nParity;
        public long m_nRealValue;

        public NFreeSV()
        {

        }

        /// <summary>
        /// While this is true, VerifyInt and VerifyInt64 return true at once. The parity byte is
        /// still computed and stored but not compared, so the wrapper's DoCallback branch on a
        /// mismatch is not reached.
        /// </summary>
        private static bool IGNORE_CHECK_PARITY = true;

        public void Set4Byte(byte nParity, int nRealValue)
        {
            m_nParity = nParity;
            m_nRealValue = nRealValue;
        }

        public void Set8Byte(byte nParity, long nRealValue)
        {
            m_nParity = nParity;
            m_nRealValue = nRealValue;
        }

        /// <summary>
        /// Four delta swaps reorder bits within the 32-bit word, then the handle is XORed in, so
        /// equal values under different handles are stored differently. Each swap exchanges the
        /// bits selected by the mask with those one shift higher. In the first step, value 0x100
        /// gives temp 0x100 and ends as 0x10000, moving bit 8 to bit 16. The parity byte is taken
        /// from the final encoded value.
        /// </summary>
        public static int Encrypt_Int(int nHandle, int iValue, ref byte nOutParity)
        {
            int temp = 0;
            temp = (iValue ^ (iValue >> 8)) & 0xff00;
            iValue = iValue ^ temp ^ (temp << 8);

            temp = (iValue ^ (iValue >> 4)) & 0xf0f0f0;
            iValue = iValue ^ temp ^ (temp << 4);

            temp = (iValue ^ (iValue >> 2)) & 0xc0c0c0c;
            iValue = iValue ^ temp ^ (temp << 2);

            temp = (iValue ^ (iValue >> 1)) & 0x22222222;
            iValue = iValue ^ temp ^ (temp << 1);

            iValue = iValue ^ nHandle;

            SetVerifyInt(iValue, ref nOutParity);
            return iValue;
        }

        /// <summary>
        /// Exact inverse of Encrypt_Int. Each delta swap undoes itself, so the handle XOR is
        /// removed first and the swaps run in reverse order. A wrong handle gives a different
        /// number with no error. With handle 1, a raw 0 decodes to 1, because bit 0 lies outside
        /// every swap mask.
        /// </summary>
        public static int Decrypt_Int(int nHandle, int iRealValue)
        {
            int nRet = iRealValue;
            nRet = nRet ^ nHandle;

            int temp = 0;
            temp = (nRet ^ (nRet >> 1)) & 0x22222222;
            nRet = nRet ^ temp ^ (temp << 1);

            temp = (nRet ^ (nRet >> 2)) & 0xc0c0c0c;
            nRet = nRet ^ temp ^ (temp << 2);

            temp = (nRet ^ (nRet >> 4)) & 0xf0f0f0;
            nRet = nRet ^ temp ^ (temp << 4);

            temp = (nRet ^ (nRet >> 8)) & 0xff00;
            nRet = nRet ^ temp ^ (temp << 8);

            return nRet;
        }

        /// <summary>
        /// Applies the 32-bit scheme to the low and high halves separately, XORing each half with
        /// the same handle, then joins them. The parity byte is computed on the joined 64-bit
        /// result.
        /// </summary>
        public static Int64 Encrypt_Int64(int nHandle, Int64 iValue, ref byte nOutParity)
        {
            int temp = 0;
            int i1, i2;
            i1 = (int)iValue;
            i2 = (int)(iValue >> 32);

            temp = (i1 ^ (i1 >> 8)) & 0xff00;
            i1 = i1 ^ temp ^ (temp << 8);

            temp = (i1 ^ (i1 >> 4)) & 0xf0f0f0;
            i1 = i1 ^ temp ^ (temp << 4);

            temp = (i1 ^ (i1 >> 2)) & 0xc0c0c0c;
            i1 = i1 ^ temp ^ (temp << 2);

            temp = (i1 ^ (i1 >> 1)) & 0x22222222;
            i1 = i1 ^ temp ^ (temp << 1);
            i1 = i1 ^ nHandle;

            temp = (i2 ^ (i2 >> 8)) & 0xff00;
            i2 = i2 ^ temp ^ (temp << 8);

            temp = (i2 ^ (i2 >> 4)) & 0xf0f0f0;
            i2 = i2 ^ temp ^ (temp << 4);

            temp = (i2 ^ (i2 >> 2)) & 0xc0c0c0c;
            i2 = i2 ^ temp ^ (temp << 2);

            temp = (i2 ^ (i2 >> 1)) & 0x22222222;
            i2 = i2 ^ temp ^ (temp << 1);
            i2 = i2 ^ nHandle;

            // Masking the low half as uint keeps its sign bit from spreading into the upper 32
            // bits when the halves are ORed together. For i1 = -1, an unmasked widening would set
            // every high bit.
            Int64 ret = (Int64)i2 << 32 | ((uint)i1 & 0xffffffffL);

            SetVerifyInt64(ret, ref nOutParity);
            return ret;
        }

        /// <summary>
        /// Splits the value the same way, removes the handle from each half first, reverses the
        /// swaps, and rejoins with the same masking as Encrypt_Int64.
        /// </summary>
        public static Int64 Decrypt_Int64(int nHandle, Int64 iRealValue)
        {
            int i1, i2;
            i1 = (int)iRealValue;
            i2 = (int)(iRealValue >> 32);
            int temp = 0;

            i1 = i1 ^ nHandle;
            temp = (i1 ^ (i1 >> 1)) & 0x22222222;
            i1 = i1 ^ temp ^ (temp << 1);

            temp = (i1 ^ (i1 >> 2)) & 0xc0c0c0c;
            i1 = i1 ^ temp ^ (temp << 2);

            temp = (i1 ^ (i1 >> 4)) & 0xf0f0f0;
            i1 = i1 ^ temp ^ (temp << 4);

            temp = (i1 ^ (i1 >> 8)) & 0xff00;
            i1 = i1 ^ temp ^ (temp << 8);

            i2 = i2 ^ nHandle;
            temp = (i2 ^ (i2 >> 1)) & 0x22222222;
            i2 = i2 ^ temp ^ (temp << 1);

            temp = (i2 ^ (i2 >> 2)) & 0xc0c0c0c;
            i2 = i2 ^ temp ^ (temp << 2);

            temp = (i2 ^ (i2 >> 4)) & 0xf0f0f0;
            i2 = i2 ^ temp ^ (temp << 4);

            temp = (i2 ^ (i2 >> 8)) & 0xff00;
            i2 = i2 ^ temp ^ (temp << 8);

            Int64 ret = (Int64)i2 << 32 | ((uint)i1 & 0xffffffffL);
            return ret;
        }

        /// <summary>
        /// Runs the int transform on mFakeValue and returns mRealValue. The returned float means
        /// something only to Decrypt_Float called with the same handle.
        /// </summary>
        public static float Encrypt_Float(int nHandle, float iValue, ref byte nOutParity)
        {
            u_float val = new u_float();
            val.mRealValue = iValue;

            val.mFakeValue = Encrypt_Int(nHandle, val.mFakeValue, ref nOutParity);
            return val.mRealValue;
        }

        public static float Decrypt_Float(int nHandle, float iRealValue)
        {
            u_float val = new u_float();
            val.mRealValue = iRealValue;

            val.mFakeValue = Decrypt_Int(nHandle, val.mFakeValue);
            return val.mRealValue;
        }

        /// <summary>
        /// Same as Encrypt_Float but through the 64-bit transform and u_double.
        /// </summary>
        public static double Encrypt_Double(int nHandle, double value, ref byte nOutParity)
        {
            u_double val = new u_double();
            val.mRealValue = value;

            val.mFakeValue = Encrypt_Int64(nHandle, val.mFakeValue, ref nOutParity);
            return val.mRealValue;
        }

        public static double Decrypt_Double(int nHandle, double dRealValue)
        {
            u_double val = new u_double();
            val.mRealValue = dRealValue;

            val.mFakeValue = Decrypt_Int64(nHandle, val.mFakeValue);
            return val.mRealValue;
        }

        /// <summary>
        /// Builds the check byte by ORing eight masked slices of the value into partly overlapping
        /// positions, then keeping the low 8 bits; the upper bits of the later slices are cut off
        /// by the byte cast. Many values map to the same byte, so it is a check, not a unique
        /// fingerprint.
        /// </summary>
        public static void SetVerifyInt(int nRealValue, ref byte nOutParity)
        {
            int nTemp;
            nTemp = 0;
            nTemp |= (nRealValue >> 0) & 0x01;
            nTemp |= (((nRealValue >> 4) & 0x05) << 1);
            nTemp |= (((nRealValue >> 8) & 0x09) << 2);
            nTemp |= (((nRealValue >> 12) & 0x0d) << 3);
            nTemp |= (((nRealValue >> 16) & 0x11) << 4);
            nTemp |= (((nRealValue >> 20) & 0x15) << 5);
            nTemp |= (((nRealValue >> 24) & 0x19) << 6);
            nTemp |= (((nRealValue >> 28) & 0x1d) << 7);

            nOutParity = (byte)nTemp;
        }

        /// <summary>
        /// Same construction over byte-spaced slices of the 64-bit value.
        /// </summary>
        public static void SetVerifyInt64(Int64 nRealValue, ref byte nOutParity)
        {
            Int64 nTemp = 0;
            nTemp |= (nRealValue >> 0) & 0x01;
            nTemp |= (((nRealValue >> 8) & 0x09) << 1);
            nTemp |= (((nRealValue >> 16) & 0x17) << 2);
            nTemp |= (((nRealValue >> 24) & 0x25) << 3);
            nTemp |= (((nRealValue >> 32) & 0x33) << 4);
            nTemp |= (((nRealValue >> 40) & 0x41) << 5);
            nTemp |= (((nRealValue >> 48) & 0x49) << 6);
            nTemp |= (((nRealValue >> 56) & 0x57) << 7);

            nOutParity = (byte)nTemp;
        }

        /// <summary>
        /// Recomputes SetVerifyInt's byte and compares. It must be given the stored encoded value,
        /// not the decoded one, because that is what the byte was built from.
        /// </summary>
        public static bool VerifyInt(int nRealValue, byte nParity)
        {
            if (IGNORE_CHECK_PARITY)
            {
                return true;
            }
            int nTemp;
            nTemp = 0;
            nTemp |= (nRealValue >> 0) & 0x01;
            nTemp |= (((nRealValue >> 4) & 0x05) << 1);
            nTemp |= (((nRealValue >> 8) & 0x09) << 2);
            nTemp |= (((nRealValue >> 12) & 0x0d) << 3);
            nTemp |= (((nRealValue >> 16) & 0x11) << 4);
            nTemp |= (((nRealValue >> 20) & 0x15) << 5);
            nTemp |= (((nRealValue >> 24) & 0x19) << 6);
            nTemp |= (((nRealValue >> 28) & 0x1d) << 7);

            if ((byte)nTemp != nParity)
            {
                return false;
            }
            return true;
        }

        public static bool VerifyInt64(Int64 nRealValue, byte nParity)
        {
            if (IGNORE_CHECK_PARITY)
            {
                return true;
            }

            Int64 nTemp = 0;
            nTemp |= (nRealValue >> 0) & 0x01;
            nTemp |= (((nRealValue >> 8) & 0x09) << 1);
            nTemp |= (((nRealValue >> 16) & 0x17) << 2);
            nTemp |= (((nRealValue >> 24) & 0x25) << 3);
            nTemp |= (((nRealValue >> 32) & 0x33) << 4);
            nTemp |= (((nRealValue >> 40) & 0x41) << 5);
            nTemp |= (((nRealValue >> 48) & 0x49) << 6);
            nTemp |= (((nRealValue >> 56) & 0x57) << 7);

            if ((byte)nTemp != nParity)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Global registry from handle to NFreeSV. It is not locked, so it is meant for one thread;
    /// releases from other threads, such as finalizers, are queued and applied at the next create.
    /// </summary>
    public static class NFreeSVWrapper
    {
        /// <summary>
        /// Single listener run by DoCallback when a read fails its check. RegisterCallback replaces
        /// any earlier listener, and passing null turns it off.
        /// </summary>
        private static DelegateMemoryModulation mCallback = null;

        /// <summary>
        /// Next handle to issue. Initialize starts it at 1, so 0 is never a live handle and serves
        /// as the typed classes' "no slot" value.
        /// </summary>
        private static int mHandle = 0;
        private static bool mInitialized = false;
        private static Dictionary<int, NFreeSV> mMapParity = new Dictionary<int, NFreeSV>();
        /// <summary>
        /// Thread that made the first create; 0 until then. While it is 0, ReleaseSecureVariable
        /// removes directly from any thread.
        /// </summary>
        private static int mOwnerThreadId = 0;
        /// <summary>
        /// Handles released off the owner thread. The list is also the lock object, and it is the
        /// only state accessed under a lock.
        /// </summary>
        private static List<int> mPendingRelease = new List<int>();

        /// <summary>
        /// Removing an unknown or already removed handle is a no-op, so duplicates in the queue do
        /// no harm. Queued releases take effect only here, at the next create.
        /// </summary>
        private static void ApplyPendingReleases()
        {
            lock (mPendingRelease)
            {
                for (int i = 0; i < mPendingRelease.Count; i++)
                {
                    mMapParity.Remove(mPendingRelease[i]);
                }
                mPendingRelease.Clear();
            }
        }

        public static void RegisterCallback(DelegateMemoryModulation kCallback)
        {
            mCallback = kCallback;
        }

        public static void DoCallback()
        {
            if (mCallback != null)
            {
                mCallback();
            }
        }

        /// <summary>
        /// Runs its body once. mInitialized is never cleared in this class, so the map is emptied
        /// and the counter reset only on the first create.
        /// </summary>
        private static void Initialize()
        {
            if (mInitialized)
            {
                return;
            }

            mMapParity.Clear();
            mHandle = 1;
            mOwnerThreadId = Thread.CurrentThread.ManagedThreadId;
            mInitialized = true;
        }

        public static int CreateSecureVar_4Bytes()
        {
            Initialize();
            ApplyPendingReleases();

            // Handles rise by one and are not reused after release: the first create returns 1,
            // the next 2.
            int handle = mHandle;
            mHandle++;

            NFreeSV newSvVar = new NFreeSV();
            mMapParity.Add(handle, newSvVar);

            // Stores an encoded zero. Without this, the slot's raw 0 would decode to a nonzero
            // number, for example 1 for handle 1.
            SetIntVariable(handle, 0);
            return handle;
        }

        public static int CreateSecureVar_8Bytes()
        {
            Initialize();
            ApplyPendingReleases();

            int handle = mHandle;
            mHandle++;

            NFreeSV newSvVar = new NFreeSV();
            mMapParity.Add(handle, newSvVar);

            SetInt64Variable(handle, 0);
            return handle;
        }

        public static void ReleaseSecureVariable(int handle)
        {
            // An unknown handle is ignored. Later calls with it return false or 0.
            // Calls from other threads are queued and applied at the next create.
            if (mOwnerThreadId != 0 && Thread.CurrentThread.ManagedThreadId != mOwnerThreadId)
            {
                lock (mPendingRelease)
                {
                    mPendingRelease.Add(handle);
                }
                return;
            }
            mMapParity.Remove(handle);
        }

        /// <summary>
        /// Encodes first, then looks up the slot. An unknown handle returns false and stores
        /// nothing; Set4Byte widens the encoded int into the long field.
        /// </summary>
        public static bool SetIntVariable(int handle, int iValue)
        {
            int iTemp = 0;
            byte nParity = 0;
            int iEnc = NFreeSV.Encrypt_Int(handle, iValue, ref nParity);

            NFreeSV svVar = null;
            if (!mMapParity.TryGetValue(handle, out svVar))
            {
                return false;
            }

            svVar.Set4Byte(nParity, iEnc);
            return true;
        }

        /// <summary>
        /// Returns 0 both for an unknown handle and for a failed check, so 0 alone does not tell a
        /// stored zero from an error. On a failed check, the registered callback runs before
        /// returning.
        /// </summary>
        public static int GetIntVariable(int handle)
        {
            NFreeSV svVar = null;
            if (!mMapParity.TryGetValue(handle, out svVar))
            {
                return 0;
            }

            // Casts back to int, matching how 4-byte values were widened when stored.
            if (!NFreeSV.VerifyInt((int)svVar.m_nRealValue, svVar.m_nParity))
            {
                DoCallback();
                return 0;
            }

            return NFreeSV.Decrypt_Int(handle, (int)svVar.m_nRealValue);
        }

        /// <summary>
        /// Decodes, adds and re-encodes in place without VerifyInt, so a slot that would fail the
        /// check is updated rather than reported. The sum wraps in the default unchecked context:
        /// int.MaxValue plus 1 stores int.MinValue.
        /// </summary>
        public static bool AddIntVariable(int handle, int iValue)
        {
            NFreeSV svVar = null;
            if (!mMapParity.TryGetValue(handle, out svVar))
            {
                return false;
            }

            int iCurrent = NFreeSV.Decrypt_Int(handle, (int)svVar.m_nRealValue);
            iCurrent += iValue;

            byte nParity = 0;
            svVar.m_nRealValue = NFreeSV.Encrypt_Int(handle, iCurrent, ref nParity);
            svVar.m_nParity = nParity;
            return true;
        }

        /// <summary>
        /// Same path as AddIntVariable, with subtraction and the same wrapping.
        /// </summary>
        public static bool SubIntVariable(int handle, int iValue)
        {
            NFreeSV svVar = null;
            if (!mMapParity.TryGetValue(handle, out svVar))
            {
                return false;
            }

            int iCurrent = NFreeSV.Decrypt_Int(handle, (int)svVar.m_nRealValue);
            iCurrent -= iValue;

            byte nParity = 0;
            svVar.m_nRealValue = NFreeSV.Encrypt_Int(handle, iCurrent, ref nParity);
            svVar.m_nParity = nParity;
            return true;
        }

        /// <summary>
        /// Same order as SetIntVariable: encode, look up, store, returning false for an unknown
        /// handle.
        /// </summary>
        public static bool SetInt64Variable(int handle, Int64 value)
        {
            int itemp = 0;
            byte nParity = 0;
            Int64 enc = NFreeSV.Encrypt_Int64(handle, value, ref nParity);

            NFreeSV svVar = null;
            if (!mMapParity.TryGetValue(handle, out svVar))
            {
                return false;
            }

            svVar.Set8Byte(nParity, enc);
            return true;
        }

        /// <summary>
        /// Checks the full 64-bit stored value, then decodes it with this handle. An unknown handle
        /// or failed check returns 0.
        /// </summary>
        public static Int64 GetInt64Variable(int handle)
        {
            NFreeSV svVar = null;
            if (!mMapParity.TryGetValue(handle, out svVar))
            {
                return 0;
            }

            if (!NFreeSV.VerifyInt64(svVar.m_nRealValue, svVar.m_nParity))
            {
                DoCallback();
                return 0;
            }

            Int64 ret = NFreeSV.Decrypt_Int64(handle, svVar.m_nRealValue);
            return ret;
        }

        /// <summary>
        /// Decode, add, re-encode, with no check first; the Int64 sum wraps like the int version.
        /// </summary>
        public static bool AddInt64Variable(int handle, Int64 value)
        {
            NFreeSV svVar = null;
            if (!mMapParity.TryGetValue(handle, out svVar))
            {
                return false;
            }

            Int64 current = NFreeSV.Decrypt_Int64(handle, svVar.m_nRealValue);
            current += value;

            byte nParity = 0;
            svVar.m_nRealValue = NFreeSV.Encrypt_Int64(handle, current, ref nParity);
            svVar.m_nParity = nParity;
            return true;
        }

        public static bool SubInt64Variable(int handle, Int64 value)
        {
            NFreeSV svVar = null;
            if (!mMapParity.TryGetValue(handle, out svVar))
            {
                return false;
            }

            Int64 current = NFreeSV.Decrypt_Int64(handle, svVar.m_nRealValue);
            current -= value;

            byte nParity = 0;
            svVar.m_nRealValue = NFreeSV.Encrypt_Int64(handle, current, ref nParity);
            svVar.m_nParity = nParity;
            return true;
        }

        /// <summary>
        /// Unlike SetIntVariable, this looks up the slot before encoding. The float goes in through
        /// mRealValue, Encrypt_Int runs on mFakeValue, and that encoded int is what is stored.
        /// </summary>
        public static bool SetFloatVariable(int handle, float value)
        {
            byte nParity = 0;

            NFreeSV svVar = null;
            if (!mMapParity.TryGetValue(handle, out svVar))
            {
                return false;
            }

            u_float val = new u_float();
            val.mRealValue = value;
            val.mFakeValue = NFreeSV.Encrypt_Int(handle, val.mFakeValue, ref nParity);
            svVar.Set4Byte(nParity, val.mFakeValue);
            return true;
        }

        /// <summary>
        /// Rebuilds a u_float from the stored int and hands its float view to Decrypt_Float, which
        /// decodes it through the int view.
        /// </summary>
        public static float GetFloatVariable(int handle)
        {
            NFreeSV svVar = null;
            if (!mMapParity.TryGetValue(handle, out svVar))
            {
                return 0;
            }

            if (!NFreeSV.VerifyInt((int)svVar.m_nRealValue, svVar.m_nParity))
            {
                DoCallback();
                return 0;
            }

            u_float val = new u_float();
            val.mFakeValue = (int)svVar.m_nRealValue;

            return NFreeSV.Decrypt_Float(handle, val.mRealValue);
        }

        /// <summary>
        /// Decodes into mFakeValue, adds through mRealValue, and re-encodes mFakeValue. The
        /// arithmetic is float arithmetic with its rounding, while storage stays an encoded int; no
        /// check runs first.
        /// </summary>
        public static bool AddFloatVariable(int handle, float value)
        {
            NFreeSV svVar = null;
            if (!mMapParity.TryGetValue(handle, out svVar))
            {
                return false;
            }

            u_float val = new u_float();
            val.mFakeValue = (int)svVar.m_nRealValue;
            int itemp = NFreeSV.Decrypt_Int(handle, val.mFakeValue);
            val.mFakeValue = itemp;
            val.mRealValue += value;

            byte nParity = 0;
            svVar.m_nRealValue = NFreeSV.Encrypt_Int(handle, val.mFakeValue, ref nParity);
            svVar.m_nParity = nParity;
            return true;
        }

        /// <summary>
        /// Same path as AddFloatVariable, with subtraction.
        /// </summary>
        public static bool SubFloatVariable(int handle, float value)
        {
            NFreeSV svVar = null;
            if (!mMapParity.TryGetValue(handle, out svVar))
            {
                return false;
            }

            u_float val = new u_float();
            val.mFakeValue = (int)svVar.m_nRealValue;
            int itemp = NFreeSV.Decrypt_Int(handle, val.mFakeValue);
            val.mFakeValue = itemp;
            val.mRealValue -= value;

            byte nParity = 0;
            svVar.m_nRealValue = NFreeSV.Encrypt_Int(handle, val.mFakeValue, ref nParity);
            svVar.m_nParity = nParity;
            return true;
        }

        /// <summary>
        /// Double counterpart of SetFloatVariable, using the 64-bit transform and an 8-byte slot.
        /// </summary>
        public static bool SetDoubleVariable(int handle, double value)
        {
            byte nParity = 0;

            NFreeSV svVar = null;
            if (!mMapParity.TryGetValue(handle, out svVar))
            {
                return false;
            }

            u_double val = new u_double();
            val.mRealValue = value;
            val.mFakeValue = NFreeSV.Encrypt_Int64(handle, val.mFakeValue, ref nParity);
            svVar.Set8Byte(nParity, val.mFakeValue);
            return true;
        }

        /// <summary>
        /// Decodes the stored 64-bit value in place and reads it back through the double view.
        /// </summary>
        public static double GetDoubleVariable(int handle)
        {
            NFreeSV svVar = null;
            if (!mMapParity.TryGetValue(handle, out svVar))
            {
                return 0;
            }

            if (!NFreeSV.VerifyInt64(svVar.m_nRealValue, svVar.m_nParity))
            {
                DoCallback();
                return 0;
            }

            u_double val = new u_double();
            val.mFakeValue = svVar.m_nRealValue;

            val.mFakeValue = NFreeSV.Decrypt_Int64(handle, val.mFakeValue);
            return val.mRealValue;
        }

        /// <summary>
        /// Decodes, adds as double, re-encodes; no check runs first.
        /// </summary>
        public static bool AddDoubleVariable(int handle, double value)
        {
            NFreeSV svVar = null;
            if (!mMapParity.TryGetValue(handle, out svVar))
            {
                return false;
            }

            u_double val = new u_double();
            val.mFakeValue = (long)svVar.m_nRealValue;
            Int64 itemp = NFreeSV.Decrypt_Int64(handle, (Int64)val.mFakeValue);
            val.mFakeValue = itemp;
            val.mRealValue += value;

            byte nParity = 0;
            svVar.m_nRealValue = NFreeSV.Encrypt_Int64(handle, (Int64)val.mFakeValue, ref nParity);
            svVar.m_nParity = nParity;
            return true;
        }

        public static bool SubDoubleVariable(int handle, double value)
        {
            NFreeSV svVar = null;
            if (!mMapParity.TryGetValue(handle, out svVar))
            {
                return false;
            }

            u_double val = new u_double();
            val.mFakeValue = (long)svVar.m_nRealValue;
            Int64 itemp = NFreeSV.Decrypt_Int64(handle, (Int64)val.mFakeValue);
            val.mFakeValue = itemp;
            val.mRealValue -= value;

            byte nParity = 0;
            svVar.m_nRealValue = NFreeSV.Encrypt_Int64(handle, (Int64)val.mFakeValue, ref nParity);
            svVar.m_nParity = nParity;
            return true;
        }
    }

    /// <summary>
    /// Keeps a byte in a 4-byte slot. get casts the int back to byte, so overflow shows only on
    /// read: set 250 then add 10 stores 260, and get returns 4.
    /// </summary>
    public class NFreeSVByte
    {
        /// <summary>
        /// 0 means no slot. Every wrapper call then finds nothing, so get returns 0 and set, add
        /// and sub return false.
        /// </summary>
        int m_handle = 0;

        public NFreeSVByte()
        {
            Create();
        }

        /// <summary>
        /// If creating the slot throws, the handle stays 0 and the object acts as an empty
        /// variable.
        /// </summary>
        void Create()
        {
            try
            {
                m_handle = NFreeSVWrapper.CreateSecureVar_4Bytes();
            }
            catch (System.Exception err)
            {
                m_handle = 0;
            }
        }

        /// <summary>
        /// Finalizers run on the finalizer thread, so this release normally lands in the wrapper's
        /// pending queue, and the slot leaves the map at the next create. The catch keeps any
        /// exception from escaping the finalizer.
        /// </summary>
        ~NFreeSVByte()
        {
            if (m_handle == 0)
            {
                return;
            }

            try
            {
                NFreeSVWrapper.ReleaseSecureVariable(m_handle);
            }
            catch (System.Exception err)
            {
            }

            m_handle = 0;
        }

        public byte get()
        {
            return (byte)NFreeSVWrapper.GetIntVariable(m_handle);
        }

        public bool set(byte value)
        {
            return NFreeSVWrapper.SetIntVariable(m_handle, value);
        }

        public bool add(byte value)
        {
            return NFreeSVWrapper.AddIntVariable(m_handle, (int)value);
        }

        public bool sub(byte value)
        {
            return NFreeSVWrapper.SubIntVariable(m_handle, (int)value);
        }
    }

    /// <summary>
    /// Keeps a short in a 4-byte slot. 32767 plus 1 stores 32768, which get casts to -32768.
    /// </summary>
    public class NFreeSVShort
    {
        int m_handle = 0;

        public NFreeSVShort()
        {
            Create();
        }

        void Create()
        {
            try
            {
                m_handle = NFreeSVWrapper.CreateSecureVar_4Bytes();
            }
            catch (System.Exception err)
            {
                m_handle = 0;
            }
        }

        ~NFreeSVShort()
        {
            if (m_handle == 0)
            {
                return;
            }

            try
            {
                NFreeSVWrapper.ReleaseSecureVariable(m_handle);
            }
            catch (System.Exception err)
            {
            }

            m_handle = 0;
        }

        public short get()
        {
            return (short)NFreeSVWrapper.GetIntVariable(m_handle);
        }

        public bool set(short value)
        {
            return NFreeSVWrapper.SetIntVariable(m_handle, (int)value);
        }

        public bool add(short value)
        {
            return NFreeSVWrapper.AddIntVariable(m_handle, (int)value);
        }

        public bool sub(short value)
        {
            return NFreeSVWrapper.SubIntVariable(m_handle, (int)value);
        }
    }

    public class NFreeSVInt
    {
        int m_handle = 0;

        public NFreeSVInt()
        {
            Create();
        }

        /// <summary>
        /// No catch here, unlike the other typed classes: a failure in CreateSecureVar_4Bytes
        /// propagates out of the constructor.
        /// </summary>
        void Create()
        {
            m_handle = NFreeSVWrapper.CreateSecureVar_4Bytes();
        }

        ~NFreeSVInt()
        {
            if (m_handle == 0)
            {
                return;
            }

            try
            {
                NFreeSVWrapper.ReleaseSecureVariable(m_handle);
            }
            catch (System.Exception err)
            {
            }

            m_handle = 0;
        }

        public int get()
        {
            return NFreeSVWrapper.GetIntVariable(m_handle);
        }

        public bool set(int value)
        {
            return NFreeSVWrapper.SetIntVariable(m_handle, value);
        }

        public bool add(int value)
        {
            return NFreeSVWrapper.AddIntVariable(m_handle, value);
        }

        public bool sub(int value)
        {
            return NFreeSVWrapper.SubIntVariable(m_handle, value);
        }
    }

    /// <summary>
    /// Keeps a long in an 8-byte slot; NFreeSVInt64 follows the same calls.
    /// </summary>
    public class NFreeSVLong
    {
        int m_handle = 0;

        public NFreeSVLong()
        {
            Create();
        }

        void Create()
        {
            try
            {
                m_handle = NFreeSVWrapper.CreateSecureVar_8Bytes();
            }
            catch (System.Exception err)
            {
                m_handle = 0;
            }
        }

        ~NFreeSVLong()
        {
            if (m_handle == 0)
            {
                return;
            }

            try
            {
                NFreeSVWrapper.ReleaseSecureVariable(m_handle);
            }
            catch (System.Exception err)
            {
            }

            m_handle = 0;
        }

        public Int64 get()
        {
            return NFreeSVWrapper.GetInt64Variable(m_handle);
        }

        public bool set(Int64 value)
        {
            return NFreeSVWrapper.SetInt64Variable(m_handle, value);
        }

        public bool add(Int64 value)
        {
            return NFreeSVWrapper.AddInt64Variable(m_handle, value);
        }

        public bool sub(Int64 value)
        {
            return NFreeSVWrapper.SubInt64Variable(m_handle, value);
        }
    }

    /// <summary>
    /// Keeps a float in a 4-byte slot through the wrapper's float calls, so add and sub use float
    /// arithmetic.
    /// </summary>
    public class NFreeSVFloat
    {
        int m_handle = 0;

        public NFreeSVFloat()
        {
            Create();
        }

        void Create()
        {
            try
            {
                m_handle = NFreeSVWrapper.CreateSecureVar_4Bytes();
            }
            catch (System.Exception err)
            {
                m_handle = 0;
            }
        }

        ~NFreeSVFloat()
        {
            if (m_handle == 0)
            {
                return;
            }

            try
            {
                NFreeSVWrapper.ReleaseSecureVariable(m_handle);
            }
            catch (System.Exception err)
            {
            }

            m_handle = 0;
        }

        public float get()
        {
            return NFreeSVWrapper.GetFloatVariable(m_handle);
        }

        public bool set(float value)
        {
            return NFreeSVWrapper.SetFloatVariable(m_handle, value);
        }

        public bool add(float value)
        {
            return NFreeSVWrapper.AddFloatVariable(m_handle, value);
        }

        public bool sub(float value)
        {
            return NFreeSVWrapper.SubFloatVariable(m_handle, value);
        }
    }

    public class NFreeSVInt64
    {
        int m_handle = 0;

        public NFreeSVInt64()
        {
            Create();
        }

        void Create()
        {
            try
            {
                m_handle = NFreeSVWrapper.CreateSecureVar_8Bytes();
            }
            catch (System.Exception err)
            {
                m_handle = 0;
            }
        }

        ~NFreeSVInt64()
        {
            if (m_handle == 0)
            {
                return;
            }

            try
            {
                NFreeSVWrapper.ReleaseSecureVariable(m_handle);
            }
            catch (System.Exception err)
            {
            }

            m_handle = 0;
        }

        public Int64 get()
        {
            return NFreeSVWrapper.GetInt64Variable(m_handle);
        }

        public bool set(Int64 value)
        {
            return NFreeSVWrapper.SetInt64Variable(m_handle, value);
        }

        public bool add(Int64 value)
        {
            return NFreeSVWrapper.AddInt64Variable(m_handle, value);
        }

        public bool sub(Int64 value)
        {
            return NFreeSVWrapper.SubInt64Variable(m_handle, value);
        }
    }

    /// <summary>
    /// Keeps a double in an 8-byte slot through the wrapper's double calls.
    /// </summary>
    public class NFreeSVDouble
    {
        int m_handle = 0;

        public NFreeSVDouble()
        {
            Create();
        }

        void Create()
        {
            try
            {
                m_handle = NFreeSVWrapper.CreateSecureVar_8Bytes();
            }
            catch (System.Exception err)
            {
                m_handle = 0;
            }
        }

        ~NFreeSVDouble()
        {
            if (m_handle == 0)
            {
                return;
            }

            try
            {
                NFreeSVWrapper.ReleaseSecureVariable(m_handle);
            }
            catch (System.Exception err)
            {
            }

            m_handle = 0;
        }

        public double get()
        {
            return NFreeSVWrapper.GetDoubleVariable(m_handle);
        }

        public bool set(double value)
        {
            return NFreeSVWrapper.SetDoubleVariable(m_handle, value);
        }

        public bool add(double value)
        {
            return NFreeSVWrapper.AddDoubleVariable(m_handle, value);
        }

        public bool sub(double value)
        {
            return NFreeSVWrapper.SubDoubleVariable(m_handle, value);
        }
    }
}
