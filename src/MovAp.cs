/*
 * Keeps one ldp_mov_ap row, identified only by the integer NumIdMovAp, in properties and writes it
 * through DbAcesso with parameterized INSERT, UPDATE and DELETE. Localizar reads the row into
 * DsMovAp, and CarregaAtributos copies its columns into the properties. Modificar requires that
 * dataset to hold a row, so it must follow a Localizar that found one. IncluiDados parses a
 * fixed-width "Dados" string, deleting when "Operacao" is "D" and otherwise inserting or updating
 * according to whether the identifier already exists. Failures come back as false with messages in
 * the shared list exposed by Erro, which the write and lookup methods clear before starting.
 */
using System;
using System.Collections;
using System.Data;
using dba;
using Util;

namespace Tabelas
{
    public class MovAp
    {
        /// <summary>
        /// Rebuilt by each query method; its value after a call is whatever statement ran last.
        /// </summary>
        string Sql = "";
        /// <summary>
        /// Reused for every statement; after each call its Erros count decides whether the step
        /// succeeded.
        /// </summary>
        DbAcesso dbAcess = new DbAcesso();
        /// <summary>
        /// Set by Localizar; Validar("mod") reads its row count to tell whether the record was
        /// located.
        /// </summary>
        DataSet DsMovAp = new DataSet();
        /// <summary>
        /// Same list object that Erro returns, so callers and IncluiDados see the messages written
        /// here.
        /// </summary>
        ArrayList Erros = new ArrayList();
        Funcoes Funcoes = new Funcoes();

        private string _CodEstabel         = "";
        private string _CodEsp             = "";
        private string _Serie              = "";
        private string _NrDocto            = "";
        private string _Parcela            = "";        
        private string _CtConta            = "";
        private string _ScConta            = "";
        private string _Contabilizou       = "";
        private int _EpCodigo              = 0;
        private int _Transacao             = 0;
        private int _CodFornec             = 0;
        /// <summary>
        /// Key of ldp_mov_ap: the lookup, update, delete and duplicate check all filter on this
        /// value alone.
        /// </summary>
        private int _NumIdMovAp            = 0;
        private decimal _ValorMov          = 0;
        /// <summary>
        /// Not initialized, so it holds DateTime.MinValue until it is set or loaded.
        /// </summary>
        private DateTime _DtTransacao;

        /// <summary>
        /// Refuses when Validar finds a row with the same NumIdMovAp, then inserts all fourteen
        /// columns from the properties. On a database error only the first message is kept,
        /// prefixed with "MovAp.Incluir:".
        /// </summary>
        public bool Incluir(string Banco)
        {
            Erros.Clear();
            if (!Validar("add",Banco))
            {
                return false;
            }

            Sql = "INSERT INTO ldp_mov_ap (NumIdMovAp,CodEstabel,CodEsp,Serie,NrDocto,Parcela,CodFornec,CtConta,\n" +
                                         "ScConta,EpCodigo,Transacao,ValorMov,DtTransacao,Contabilizou)\n" +
                                 " VALUES\n" +
                                         "(@NumIdMovAp,@CodEstabel,@CodEsp,@Serie,@NrDocto,@Parcela,@CodFornec,@CtConta,\n" +
                                         "@ScConta,@EpCodigo,@Transacao,@ValorMov,@DtTransacao,@Contabilizou)";

            dbAcess.addParam("@NumIdMovAp",      NumIdMovAp);
            dbAcess.addParam("@CodEstabel",      CodEstabel);
            dbAcess.addParam("@CodEsp",          CodEsp);
            dbAcess.addParam("@Serie",           Serie);
            dbAcess.addParam("@NrDocto",         NrDocto);
            dbAcess.addParam("@Parcela",         Parcela);
            dbAcess.addParam("@CodFornec",       CodFornec);
            dbAcess.addParam("@CtConta",         CtConta);
            dbAcess.addParam("@ScConta",         ScConta);
            dbAcess.addParam("@EpCodigo",        EpCodigo);
            dbAcess.addParam("@Transacao",       Transacao);
            dbAcess.addParam("@ValorMov",        ValorMov);
            dbAcess.addParam("@DtTransacao",     DtTransacao);
            dbAcess.addParam("@Contabilizou",    Contabilizou);
            
            dbAcess.execQueryUpdate(Sql,Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("MovAp.Incluir: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rewrites every non-key column of the row whose NumIdMovAp matches, including CodEstabel
        /// and the document fields. If NumIdMovAp is changed after Localizar, the update targets
        /// the row with the new identifier instead.
        /// </summary>
        public bool Modificar(string Banco)
        {
            Erros.Clear();
            if (!Validar("mod",Banco))
            {
                return false;
            }

            Sql = "UPDATE ldp_mov_ap SET CodEstabel=@CodEstabel,EpCodigo=@EpCodigo,CodEsp=@CodEsp,Serie=@Serie,NrDocto=@NrDocto,\n" +
                     "Parcela=@Parcela,CodFornec=@CodFornec,DtTransacao=@DtTransacao,CtConta=@CtConta, \n" +
                      "ScConta=@ScConta,Transacao=@Transacao, \n" + 
                      "ValorMov=@ValorMov,Contabilizou=@Contabilizou \n" + 
                 "WHERE NumIdMovAp=@NumIdMovAp";

            dbAcess.addParam("@CodEstabel",      CodEstabel);
            dbAcess.addParam("@CodEsp",          CodEsp);
            dbAcess.addParam("@Serie",           Serie);
            dbAcess.addParam("@NrDocto",         NrDocto);
            dbAcess.addParam("@Parcela",         Parcela);
            dbAcess.addParam("@CodFornec",       CodFornec);
            dbAcess.addParam("@CtConta",         CtConta);
            dbAcess.addParam("@ScConta",         ScConta);
            dbAcess.addParam("@EpCodigo",        EpCodigo);
            dbAcess.addParam("@Transacao",       Transacao);
            dbAcess.addParam("@ValorMov",        ValorMov);
            dbAcess.addParam("@Contabilizou",    Contabilizou);            
            dbAcess.addParam("@DtTransacao",     DtTransacao);
            dbAcess.addParam("@NumIdMovAp",      NumIdMovAp);
            
            dbAcess.execQueryUpdate(Sql,Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("MovAp.Modificar: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes by NumIdMovAp alone; Validar("del") checks nothing, so no prior Localizar is
        /// needed.
        /// </summary>
        public bool Excluir(string Banco)
        {
            Erros.Clear();
            if (!Validar("del",Banco))
            {
                return false;
            }

            Sql = "DELETE FROM ldp_mov_ap " +
                 " WHERE NumIdMovAp=@NumIdMovAp";

            dbAcess.addParam("@NumIdMovAp",NumIdMovAp);
            
            dbAcess.execQueryUpdate(Sql,Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("MovAp.Excluir: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only "mod" and "add" have checks: "mod" inspects DsMovAp from the last Localizar, "add"
        /// queries for the key, and other statuses return true.
        /// </summary>
        private bool Validar(string Status,string Banco)
        {
            Erros.Clear();
            DataSet ds;
            if (Status == "mod")
            {
                if (DsMovAp.Tables.Count == 0)
                {
                    Erros.Add("MovAp.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                    return false;
                }
                if (DsMovAp.Tables[0].Rows.Count == 0)
                {
                    Erros.Add("MovAp.Validar: MovAp nao encontrado");
                    return false;
                }
            }

            /// CHEKAR CHAVE PRIMARIA
            if (Status == "add" )
            {
                ds = new DataSet();

                // NumIdMovAp is an int, so concatenating it yields a bare number with no quoting;
                // e.g. 1234 gives WHERE NumIdMovAp=1234.
                Sql = "SELECT NumIdMovAp" + 
                      " FROM ldp_mov_ap " +
                      " WHERE NumIdMovAp=" + NumIdMovAp + " " ;
                ds = dbAcess.execSql(Sql,Banco);
                if (dbAcess.Erros.Count > 0)
                {
                    Erros.AddRange(dbAcess.Erros);
                    return false;
                }
                
                // A returned row means the identifier is already used, so the insert is refused.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    Erros.Add("MovAp.Validar: MovAp ja cadastrado");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Selects the row for the current NumIdMovAp and, when found, overwrites every property
        /// with the stored values, NumIdMovAp included. No match gives false with a
        /// CarregaAtributos message.
        /// </summary>
        public bool Localizar(string Banco)
        {
            DsMovAp.Clear();
            Erros.Clear();
            
            Sql = "SELECT * FROM ldp_mov_ap \n" +
                  " WHERE NumIdMovAp=" + NumIdMovAp.ToString() + " ";
            DsMovAp = dbAcess.execSql(Sql,Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("MovAp.Localizar: " + dbAcess.Erros[0].ToString());
                return false;
            }           
            if (!CarregaAtributos())
            {
                return false;
            }   
            return true;
        }

        /// <summary>
        /// Layout of "Dados" by start index and length: NumIdMovAp 0/9, CodEstabel 9/3, EpCodigo
        /// 12/9, CodEsp 21/2, Serie 23/5, NrDocto 28/16, Parcela 44/2, CodFornec 46/9, DtTransacao
        /// 55/10, Transacao 65/1, ValorMov 66/12, CtConta 78/8, ScConta 86/8, Contabilizou 94/1. A
        /// complete record therefore has at least 95 characters.
        /// </summary>
        public bool IncluiDados(DataRow drDados,string Banco)
        {
            bool Existe = false;

            try
            {
                // Only the identifier is read first, since it is all Excluir and Localizar need; a
                // record shorter than 9 characters makes Substring throw and ends here with false.
                NumIdMovAp    = Funcoes.getInt(   drDados["Dados"].ToString().Substring(0,9));
            }
            catch (Exception e)
            {
                Erro.Clear();
                Erro.Add("MovAp.IncluiDados: " + e.Message.ToString());
                return false;
            }

            // Deletion ignores the rest of the record, so a "D" record may be as short as 9
            // characters.
            if (drDados["Operacao"].ToString() == "D")
            {
                if (!Excluir(Banco))
                {
                    return false;
                }
                return true;
            }

            // Localizar runs before the other fields are parsed because, when it finds the row, it
            // overwrites every property; parsing afterwards lets the record's values replace the
            // stored ones.
            if (Localizar(Banco))
            {
                Existe = true;
            }
            try
            {
                CodEstabel    = Funcoes.getStringArquivo(     drDados["Dados"].ToString().Substring(9,3));
                EpCodigo      = Funcoes.getInt(              drDados["Dados"].ToString().Substring(12,9));
                CodEsp        = Funcoes.getStringArquivo(     drDados["Dados"].ToString().Substring(21,2));
                Serie         = Funcoes.getStringArquivo(     drDados["Dados"].ToString().Substring(23,5));
                NrDocto       = Funcoes.getStringArquivo(     drDados["Dados"].ToString().Substring(28,16));
                Parcela       = Funcoes.getStringArquivo(     drDados["Dados"].ToString().Substring(44,2));
                CodFornec     = Funcoes.getInt(               drDados["Dados"].ToString().Substring(46,9));
                // The date takes the ten characters from 55 through 64, and Transacao takes the
                // single character at 65.
                DtTransacao   = Funcoes.convData(             drDados["Dados"].ToString().Substring(55,10));
                Transacao    = Funcoes.getInt(               drDados["Dados"].ToString().Substring(65,1));
                ValorMov      = Funcoes.getDec(               drDados["Dados"].ToString().Substring(66,12));
                CtConta       = Funcoes.getStringArquivo(     drDados["Dados"].ToString().Substring(78,8));
                ScConta       = Funcoes.getStringArquivo(     drDados["Dados"].ToString().Substring(86,8));
                Contabilizou = Funcoes.getStringArquivo(     drDados["Dados"].ToString().Substring(94,1));
            }
            catch (Exception e)
            {
                // The list is not cleared here, so messages left by a Localizar that found no row
                // come before this one.
                Erro.Add("MovAp.IncluiDados: " + e.Message.ToString());
                return false;
            }

            // With Existe true the row is updated by NumIdMovAp; otherwise it is inserted, with
            // Validar repeating the duplicate check against the database.
            if (!Existe)
            {
                if (!Incluir(Banco))
                {
                    return false;
                }
            }
            else
            {
                if (!Modificar(Banco))
                {
                    return false;
                }
            }

            return true;
            
        }

        // GET E SET DOS CAMPOS

        public string CodEstabel
        {
            get { return _CodEstabel; }
            set { _CodEstabel = value; }  
        }
        public string CodEsp
        {
            get { return _CodEsp; }
            set { _CodEsp = value; }  
        }
        public string Serie
        {
            get { return _Serie; }
            set { _Serie = value; }  
        }
        public string NrDocto
        {
            get { return _NrDocto; }
            set { _NrDocto = value; }  
        }
        public string Parcela
        {
            get { return _Parcela; }
            set { _Parcela = value; }  
        }
        public int CodFornec
        {
            get { return _CodFornec; }
            set { _CodFornec = value; }  
        }
        public string CtConta
        {
            get { return _CtConta; }
            set { _CtConta = value; }  
        }
        public string ScConta
        {
            get { return _ScConta; }
            set { _ScConta = value; }  
        }
        public string Contabilizou
        {
            get { return _Contabilizou; }
            set { _Contabilizou = value; }  
        }
        public int EpCodigo
        {
            get { return _EpCodigo; }
            set { _EpCodigo = value; }  
        }
        public int Transacao
        {
            get { return _Transacao; }
            set { _Transacao = value; }  
        }
        public int NumIdMovAp
        {
            get { return _NumIdMovAp; }
            set { _NumIdMovAp = value; }  
        }
        public decimal ValorMov
        {
            get { return _ValorMov; }
            set { _ValorMov = value; }  
        }
        public DateTime DtTransacao
        {
            get { return _DtTransacao;}
            set { _DtTransacao = value; }
        }


        /// ERROS
        public ArrayList Erro
        {
            // Exposes the live list, not a copy; IncluiDados writes through this property, so both
            // names reach the same messages.
            get { return Erros; }
            set { Erros = value; }
        }

        /// <summary>
        /// Reads only row 0 of DsMovAp. A missing table, zero rows or a conversion exception all
        /// produce false with a message, and properties assigned before an exception keep their new
        /// values.
        /// </summary>
        private bool CarregaAtributos()
        {
            // Checa se foi carregado o dataset corretamente
            if (DsMovAp.Tables.Count == 0)
            {
                Erros.Add("MovAp.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }
            if (DsMovAp.Tables[0].Rows.Count == 0)
            {
                Erros.Add("MovAp.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }

            // varre o dataset e carrega as propriedades
            try
            {
                CodEstabel    = Funcoes.getString(DsMovAp.Tables[0].Rows[0]["CodEstabel"]);
                CodEsp        = Funcoes.getString(DsMovAp.Tables[0].Rows[0]["CodEsp"]);
                Serie         = Funcoes.getString(DsMovAp.Tables[0].Rows[0]["Serie"]);
                NrDocto       = Funcoes.getString(DsMovAp.Tables[0].Rows[0]["NrDocto"]);
                Parcela       = Funcoes.getString(DsMovAp.Tables[0].Rows[0]["Parcela"]);
                CodFornec    = Funcoes.getInt(   DsMovAp.Tables[0].Rows[0]["CodFornec"]);
                CtConta       = Funcoes.getString(DsMovAp.Tables[0].Rows[0]["CtConta"]);
                ScConta       = Funcoes.getString(DsMovAp.Tables[0].Rows[0]["ScConta"]);
                Contabilizou = Funcoes.getString(DsMovAp.Tables[0].Rows[0]["Contabilizou"]);

                EpCodigo      = Funcoes.getInt(   DsMovAp.Tables[0].Rows[0]["EpCodigo"]);
                Transacao    = Funcoes.getInt(   DsMovAp.Tables[0].Rows[0]["Transacao"]);
                NumIdMovAp    = Funcoes.getInt(   DsMovAp.Tables[0].Rows[0]["NumIdMovAp"]);
                ValorMov      = Funcoes.getDec(   DsMovAp.Tables[0].Rows[0]["ValorMov"]);
                DtTransacao   = Funcoes.convData( DsMovAp.Tables[0].Rows[0]["DtTransacao"]);
            }
            catch (Exception e)
            {
                Erros.Add("MovAp.CarregaAtributos: " + e.Message);
                return false;                
            }
            return true;
        }

    }
}
