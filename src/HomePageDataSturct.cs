/*
 * Builds a fixed yes/no decision graph over gift IDs and makes it available by integer key. Init
 * fills the static dictionary with eighteen keyed nodes and two shared end nodes, then links each
 * node's yes and no branches. N_A (key 19) takes a random ID from five candidates, and N_B (key
 * 20) takes a random ID from the pairs not yet bought. RestN_B and RestN_A read purchased IDs from
 * HomepageGiftDataModule to re-pick or relink these end nodes. GetNode is the lookup into the
 * filled graph.
 */
using System.Collections.Generic;
using UnityEngine;

public class HomePageDataSturct
{

    /// <summary>
    /// One step of the graph: key is its dictionary key, id is the gift ID it carries, and yesNode
    /// and noNode are the next steps. Either branch may stay null, as N_A's no branch does after
    /// RestN_A.
    /// </summary>
    public class Node
    {
        public int key;
        public int id;
        public Node yesNode;
        public Node noNode;

        public Node(int id, Node yesNode, Node noNode)
        {
            this.id = id;
            this.yesNode = yesNode;
            this.noNode = noNode;
        }

        public Node(int id)
        {
            this.id = id;
        }

        public Node(int id, int key)
        {
            this.id = id;
            this.key = key;
        }

        public void SetNode(Node yesNode, Node noNode)
        {
            this.yesNode = yesNode;
            this.noNode = noNode;
        }
    }

    /// <summary>
    /// Gift IDs grouped as three pairs and three singles. RestN_B always removes both IDs of a pair
    /// together once either one of them is purchased.
    /// </summary>
    static int giftPairA1 = 31;
    static int giftPairA2 = 40;
    static int giftPairB1 = 42;
    static int giftPairB2 = 41;
    static int giftPairC1 = 39;
    static int giftPairC2 = 38;
    static int giftSingle1 = 37;
    static int giftSingle2 = 36;
    static int giftSingle3 = 35;

    /// <summary>
    /// Keyed by the same number stored in each node's key field. Init fills it with Add, so a
    /// second Init call on the filled dictionary throws on the duplicate key 1.
    /// </summary>
    public static Dictionary<int, Node> dic = new Dictionary<int, Node>();
    public static void Init()
    {
        dic.Add(1, new Node(giftPairA2, 1));
        dic.Add(2, new Node(giftPairA1, 2));
        dic.Add(3, new Node(giftPairA1, 3));
        dic.Add(4, new Node(giftPairA2, 4));
        dic.Add(5, new Node(giftPairC1, 5));
        dic.Add(6, new Node(giftSingle1, 6));
        dic.Add(7, new Node(giftPairC2, 7));
        dic.Add(8, new Node(giftSingle1, 8));
        dic.Add(9, new Node(giftSingle3, 9));
        dic.Add(10, new Node(giftSingle2, 10));
        dic.Add(11, new Node(giftSingle3, 11));
        dic.Add(12, new Node(giftPairB1, 12));
        dic.Add(13, new Node(giftSingle1, 13));
        dic.Add(14, new Node(giftPairB2, 14));
        dic.Add(15, new Node(giftSingle1, 15));
        dic.Add(16, new Node(giftSingle3, 16));
        dic.Add(17, new Node(giftSingle2, 17));
        dic.Add(18, new Node(giftSingle3, 18));

        // N_B has to exist before the SetNode calls below, because the end nodes point both of
        // their branches at it.
        RestN_B();
        List<int> list = new List<int> { giftPairA1, giftPairA2, giftSingle1, giftSingle2, giftSingle3 };
        // Random.Range with int arguments excludes the upper bound, so index runs from 0 to 4 over
        // this five-entry list.
        int index = Random.Range(0, list.Count);
        N_A = new Node(list[index], 19);
        dic.Add(19, N_A);
        dic.Add(20, N_B);

        // Example path: node 1 answers yes to 12, 12 answers yes to 13, and 13 sends both answers
        // to N_B. N_A is reached only from the no branches of nodes 3 and 4.
        dic[1].SetNode(dic[12], dic[3]);
        dic[2].SetNode(dic[5], dic[4]);
        dic[3].SetNode(dic[5], N_A);
        dic[4].SetNode(dic[12], N_A);
        dic[5].SetNode(dic[6], dic[7]);
        dic[6].SetNode(N_B, N_B);
        dic[7].SetNode(dic[8], dic[9]);
        dic[8].SetNode(dic[10], dic[11]);
        dic[9].SetNode(N_B, N_B);
        dic[10].SetNode(N_B, N_B);
        dic[11].SetNode(N_B, N_B);
        dic[12].SetNode(dic[13], dic[14]);
        dic[13].SetNode(N_B, N_B);
        dic[14].SetNode(dic[15], dic[16]);
        dic[15].SetNode(dic[17], dic[18]);
        dic[16].SetNode(N_B, N_B);
        dic[17].SetNode(N_B, N_B);
        dic[18].SetNode(N_B, N_B);
    }
    /// <summary>
    /// Returns null instead of throwing for a key outside 1 to 20, or for any key before Init has
    /// run.
    /// </summary>
    public static Node GetNode(int nodeKey)
    {
        return dic.ContainsKey(nodeKey) ? dic[nodeKey] : null;
    }

    /// <summary>
    /// Created only by Init, and its branches stay null until RestN_A links them.
    /// </summary>
    static Node N_A;

    /// <summary>
    /// Needs Init to have run, because N_A is null before that. A1 wins when both pair IDs were
    /// purchased, and with neither purchased N_A's links are left as they were.
    /// </summary>
    public static void RestN_A()
    {
        List<int> purchasedIDs = HomepageGiftDataModule.GetPurchasedIDs();
        if (purchasedIDs.Contains(giftPairA1))
        {
            N_A.SetNode(dic[5], null);
        }
        else if (purchasedIDs.Contains(giftPairA2))
        {
            N_A.SetNode(dic[12], null);
        }
    }

    static Node N_B;
    /// <summary>
    /// Can run before Init because it creates N_B when it is null. Later calls keep the same object
    /// and change only its id, so every node already linked to N_B sees the new ID.
    /// </summary>
    public static void RestN_B()
    {
        List<int> purchasedIDs = HomepageGiftDataModule.GetPurchasedIDs();
        List<int> ids = new List<int> { giftPairA1, giftPairA2, giftPairB1, giftPairB2, giftPairC1, giftPairC2, giftSingle1, giftSingle2, giftSingle3 };
        if (purchasedIDs.Contains(giftPairA1) || purchasedIDs.Contains(giftPairA2))
        {
            ids.Remove(giftPairA1);
            ids.Remove(giftPairA2);
        }
        if (purchasedIDs.Contains(giftPairC1) || purchasedIDs.Contains(giftPairC2))
        {
            ids.Remove(giftPairC1);
            ids.Remove(giftPairC2);
        }
        if (purchasedIDs.Contains(giftPairB1) || purchasedIDs.Contains(giftPairB2))
        {
            ids.Remove(giftPairB1);
            ids.Remove(giftPairB2);
        }
        // The three singles are never removed, so ids holds 3 to 9 entries and never ends up
        // empty. Example: if only 40 was bought, 31 and 40 are dropped and index runs from 0 to 6
        // over seven IDs.
        int index = Random.Range(0, ids.Count);
        if (N_B == null)
        {
            N_B = new Node(ids[index], 20);
        }
        else
        {
            N_B.id = ids[index];
        }
    }
}
