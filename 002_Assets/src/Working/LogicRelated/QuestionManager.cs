/*
 * Loads quiz settings and questions from the Resources text asset CSV/Questions and draws random
 * question sets from them. QuestionConfig parses the settings row into a QuestionSetting and each
 * question row into a Question whose options are held in a QOption. RandomQuestions then picks a
 * list of distinct questions for each turn. QuestionManager is a lazily created singleton, and its
 * first access triggers this loading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class QOption<T>
{
    private IList<T> optionLst;
    /// <summary>
    /// 一组选择支 参数只有选项 不包括正确答案
    /// </summary>
    /// <param name="_options"></param>
    public QOption(params T[] _options)
    {
        // Copies the arguments into a new list, so later changes to the passed array do not reach
        // the options.
        optionLst = new List<T>();
        for (int i = 0; i < _options.Length; i++)
        {
            optionLst.Add(_options[i]);
        }
    }

    public QOption(IList<T> _options)
    {
        optionLst = new List<T>();
        for (int i = 0; i < _options.Count; i++)
        {
            optionLst.Add(_options[i]);
        }
    }

    public IList<T> GetOptionLst()
    {
        return optionLst;
    }

    public T this[int _index]
    {
        get
        {
            return optionLst[_index];
        }
    }

    public string GetString()
    {
        string s = string.Empty;
        for (int i = 0; i < optionLst.Count; i++)
        {
            // Each option, the last included, is followed by two tabs.
            s += optionLst[i].ToString() + "\t\t";
        }

        return s;
    }

    public int GetCount()
    {
        return optionLst == null ? 0 : optionLst.Count;
    }
}

public struct Question
{
    public int QID { get; private set; }
    public string QContent { get; private set; }
    public int QAnswerIndex { get; private set;}  //题目答案位置下标
    public QOption<string> QOptionInfo { get; private set; }  //题目选项详细信息
    /// <summary>
    /// params 参数后不能再增加其他类型参数
    /// 只能使用可变参数 不可分开
    /// </summary>
    /// <param name="_content"></param>
    /// <param name="_options"></param>
    public Question(int _id, string _content, int _answerIndex, params string[] _options) : this()
    {
        // The : this() call zero-initialises the struct first, which C# requires before
        // auto-property setters may be used in a struct constructor.
        QID = _id;
        this.QContent = _content;
        this.QAnswerIndex = _answerIndex;
        this.QOptionInfo = new QOption<string>(_options);
    }

    public Question(int _id, string _content, int _answerIndex, IList<string> _options) : this()
    {
        QID = _id;
        this.QContent = _content;
        this.QAnswerIndex = _answerIndex;
        this.QOptionInfo = new QOption<string>(_options);
    }

    public Question(string _id, string _content, string _answerIndex, params string[] _options) : this()
    {
        // int.Parse throws FormatException on non-numeric text, so a bad id or answer field stops
        // construction.
        this.QID = int.Parse(_id);
        this.QContent = _content;
        this.QAnswerIndex = int.Parse(_answerIndex);
        this.QOptionInfo = new QOption<string>(_options);
    }

    public Question(string _id, string _content, string _answerIndex, IList<string> _options) : this()
    {
        this.QID = int.Parse(_id);
        this.QContent = _content;
        this.QAnswerIndex = int.Parse(_answerIndex);
        this.QOptionInfo = new QOption<string>(_options);
    }

    public string GetString()
    {
        return QID + "\t\t" + QContent + "\t\t"
             + QAnswerIndex + "\t\t" + QOptionInfo.GetString();
    }
}

public struct QuestionSetting
{
    public int DailyTimes { get; private set; }

    public int CountsEachTime { get; private set; }

    public int GemsForEachReset { get; private set; }

    public int MaxResetCounts { get; private set; }

    public int Version { get; private set; }

    public QuestionSetting(int _times, int _eachTime, int _gems, int _counts, int _ver) : this()
    { 
        this.DailyTimes = _times;
        this.CountsEachTime = _eachTime;
        this.GemsForEachReset = _gems;
        this.MaxResetCounts = _counts;
        this.Version = _ver;
    }

    public QuestionSetting(string _times, string _eachTime, string _gems, string _counts, string _ver) : this()
    {
        this.DailyTimes = int.Parse(_times);
        this.CountsEachTime = int.Parse(_eachTime);
        this.GemsForEachReset = int.Parse(_gems);
        this.MaxResetCounts = int.Parse(_counts);

        int _v = 0;
        string[] _tmp = _ver.Split('.');
        for (int i = 0; i < _tmp.Length; i++)
        {
            // Each dotted part is weighted by a power of ten counted from the right, starting at
            // 10: "1.2.3" gives 1*1000 + 2*100 + 3*10 = 1230.
            _v += int.Parse(_tmp[i]) * (int)Mathf.Pow(10, _tmp.Length - i);
        }
        this.Version = _v;
    }
}

public class QuestionConfig
{
    public QuestionSetting QSetting { get;private set; }

    public IDictionary<int, Question> QuestionDic { get;private set; }

    public QuestionConfig()
    {
        loadCsvInfo();
    }

    private void loadCsvInfo()
    {
        // The asset must exist at this Resources path; its whole text is split into lines below.
        TextAsset _ta = (TextAsset)Resources.Load("CSV/Questions");

        string[] _lines = _ta.text.Split('\n');
        // The fourth line holds the five settings fields in order: daily times, count per time,
        // gems per reset, maximum resets and a dotted version.
        string[] _proLine = _lines[3].Split(',');
        QSetting = new QuestionSetting(_proLine[0], _proLine[1], _proLine[2], _proLine[3], _proLine[4]);

        QuestionDic = new Dictionary<int, Question>();
        // Question rows start at the ninth line; the lines in between are not read.
        int _startIndex = 8;
        for (int i = _startIndex; i < _lines.Length; i++)
        {
            string[] _items = _lines[i].Split(',');
            if (_items.Length < 5)
            {
                continue;
            }
            IList<string> _os = new List<string>();
            for (int j = 1; j < _items.Length; j++)
            { 
                _os.Add(_items[j]);
            }

            // Answer index 0 marks the first option listed in the row as correct.
            Question _q = new Question(i - _startIndex + 1, _items[0], 0, _os);
            QuestionDic.Add(_q.QID, _q);
        }

        // The asset is released once its text has been parsed into QuestionDic.
        Resources.UnloadAsset(_ta);
    }

    public IList<IList<Question>> RandomQuestions(int _turn, int _count)
    { 
        IList<IList<Question>> _finalQ = new List<IList<Question>>();

        for (int i = 0; i < _turn; i++)
        {
            IList<Question> _ql = new List<Question>();

            IList<int> _checkIndex = new List<int>();
            for (int j = 0; j < _count; j++)
            {
                // A key already drawn this turn is redrawn by undoing the j increment, so a turn
                // never repeats a question, while separate turns may; the loop needs at least
                // _count loaded questions to end.
                int _rand = QuestionDic.RandKey();
                if (_checkIndex.Contains(_rand))
                {
                    j--;
                    continue;
                }
                _checkIndex.Add(_rand);
                _ql.Add(QuestionDic[_rand]);
            }

            _finalQ.Add(_ql);
        }

        return _finalQ;
    }
}

public class QuestionManager
{
    private static readonly object lockHelper = new object();
    private static QuestionManager _pIns = null; //实例
    private QuestionManager() { init(); }
    public static QuestionManager m_pIns
    {
        get
        {
            // The outer check skips locking once the instance exists; the inner check stops two
            // threads that both saw null from each building one.
            if (_pIns == null)
            {
                lock (lockHelper)
                {
                    if (_pIns == null)
                    {
                        // The constructor runs init, so the first read of m_pIns loads the CSV.
                        _pIns = new QuestionManager();
                    }
                }
            }
            return _pIns;
        }

        private set
        {
        }
    }

    public QuestionConfig Config { get; private set; }

    private void init()
    {
        Config = new QuestionConfig();
    }
}
