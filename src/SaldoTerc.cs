/*
 * Keeps one row of ldp_saldo_terc in the instance's properties and moves it to and from the
 * database named by Banco. A row is identified by a seven-part key, SerieDocto, NroDocto,
 * CodEmitente, NatOperacao, ItCodigo, CodRefer and Sequencia, and every lookup, update and delete
 * filters on all seven. Localizar reads the row into DsSaldoTerc and copies it into the
 * properties. Incluir, Modificar and Excluir write back with parameterized statements after
 * Validar checks them. IncluiDados parses a fixed-width import record and then deletes, updates or
 * inserts; failures return false with messages in Erro.
 */
using System;
using System.Data;
using System.Collections;

using dba;
using Util;

namespace Tabelas{
    public class SaldoTerc{
        /// <summary>
        /// Rebuilt by each method before use, so it holds no state between calls.
        /// </summary>
        private String Sql = "";

        /// <summary>
        /// Used by every operation. Its Erros list is checked after each call, and most paths copy
        /// only the first entry.
        /// </summary>
        private DbAcesso dbAcess = new DbAcesso();
        /// <summary>
        /// Filled only by Localizar. Validar("mod") requires it to contain a table with at least
        /// one row before Modificar will run.
        /// </summary>
        private DataSet DsSaldoTerc = new DataSet();
        /// <summary>
        /// Cleared at the start of each public operation, so it reflects only the latest call.
        /// </summary>
        private ArrayList Erros = new ArrayList();
        private Funcoes Funcoes = new Funcoes();
        /// <summary>
        /// String fields start empty; the key parts among them are also used to build the literal
        /// lookups in Validar and Localizar.
        /// </summary>
        private String _SerieDocto   = "";
        private String _NroDocto     = "";
        private String _NatOperacao  = "";
        private String _ItCodigo     = "";
        private String _CodRefer     = "";
        private String _Tipo         = "";
        private String _Lote         = "";
        private String _CodEstabel   = "";
        private String _CodDepos     = "";
        private String _CodLocaliz   = "";
        /// <summary>
        /// CodEmitente and Sequencia are integer parts of the key; they are written into lookup SQL
        /// as plain numbers, without quotes.
        /// </summary>
        private int _CodEmitente     = 0;
        private int _Sequencia       = 0;
        private int _TipoSalTerc     = 0;
        private int _NrOrdProd       = 0;
        private int _TipoValor       = 0;
        /// <summary>
        /// Decimal amounts start at zero and are written unchanged if never set.
        /// </summary>
        private Decimal _Valor       = 0;
        private Decimal _Quantidade  = 0;
        private Decimal _QtdIni      = 0;
        /// <summary>
        /// Has no initializer, so it stays at DateTime.MinValue unless set, and Incluir or
        /// Modificar writes that value as it is.
        /// </summary>
        private DateTime _DtRetorno;

        #region Property
        
        public String SerieDocto
        {
            set{ _SerieDocto = value; }
            get {return _SerieDocto;  }
        }
        
        public String NroDocto
        {
            set{ _NroDocto = value; }
            get {return _NroDocto;  }
        }
        
        public String NatOperacao
        {
            set{ _NatOperacao = value; }
            get {return _NatOperacao;  }
        }
        
        public String ItCodigo
        {
            set{ _ItCodigo = value; }
            get {return _ItCodigo;  }
        }
        
        public String CodRefer
        {
            set{ _CodRefer = value; }
            get {return _CodRefer;  }
        }
        
        public String Tipo
        {
            set{ _Tipo = value; }
            get {return _Tipo;  }
        }
        
        public String Lote
        {
            set{ _Lote = value; }
            get {return _Lote;  }
        }
        
        public String CodEstabel
        {
            set{ _CodEstabel = value; }
            get {return _CodEstabel;  }
        }
        
        public String CodDepos
        {
            set{ _CodDepos = value; }
            get {return _CodDepos;  }
        }
        
        public String CodLocaliz
        {
            set{ _CodLocaliz = value; }
            get {return _CodLocaliz;  }
        }
        
        public int  CodEmitente
        {
            set{ _CodEmitente = value; }
            get {return _CodEmitente;  }
        }
        
        public int  Sequencia
        {
            set{ _Sequencia = value; }
            get {return _Sequencia;  }
        }
        
        public int  TipoSalTerc
        {
            set{ _TipoSalTerc = value; }
            get {return _TipoSalTerc;  }
        }
        
        public int  NrOrdProd
        {
            set{ _NrOrdProd = value; }
            get {return _NrOrdProd;  }
        }
        
        public int  TipoValor
        {
            set{ _TipoValor = value; }
            get {return _TipoValor;  }
        }
        
        public Decimal  Valor
        {
            set{ _Valor = value; }
            get {return _Valor;  }
        }
        
        public Decimal  Quantidade
        {
            set{ _Quantidade = value; }
            get {return _Quantidade;  }
        }
        
        public Decimal  QtdIni
        {
            set{ _QtdIni = value; }
            get {return _QtdIni;  }
        }
        
        public DateTime  DtRetorno
        {
            set{ _DtRetorno = value; }
            get {return _DtRetorno;  }
        }
        /// <summary>
        /// The setter replaces the list object, so later messages go into whatever list the caller
        /// supplied.
        /// </summary>
        public ArrayList Erro
        {
            set { Erros = value; }
            get { return Erros; }
        }
        #endregion

        /// <summary>
        /// Inserts the properties as a new row. Validar("add") first rejects an existing row with
        /// the same seven-part key, reporting "ja cadastrado".
        /// </summary>
        public bool Incluir(String Banco){
            Erros.Clear();

            if(!Validar("add",Banco)) return false;

            // Here CodLocaliz comes before CodDepos, the reverse of the import layout; values are
            // bound by parameter name, so column order does not affect them.
            Sql = "INSERT INTO ldp_saldo_terc (SerieDocto,NroDocto,NatOperacao,ItCodigo,CodRefer,Tipo,Lote, " +
                            "CodEstabel,CodLocaliz,CodDepos,CodEmitente,Sequencia,TipoSalTerc, " +
                            "NrOrdProd,TipoValor,Valor,Quantidade,QtdIni,DtRetorno) " +
                     "VALUES " +
                           "(@SerieDocto,@NroDocto,@NatOperacao,@ItCodigo,@CodRefer,@Tipo,@Lote, " +
                            "@CodEstabel,@CodLocaliz,@CodDepos,@CodEmitente,@Sequencia,@TipoSalTerc, " +
                            "@NrOrdProd,@TipoValor,@Valor,@Quantidade,@QtdIni,@DtRetorno) ";

            // All nineteen properties are bound, one for each placeholder in the VALUES list.
            dbAcess.addParam("@SerieDocto", SerieDocto);
            dbAcess.addParam("@NroDocto", NroDocto);
            dbAcess.addParam("@NatOperacao", NatOperacao);
            dbAcess.addParam("@ItCodigo", ItCodigo);
            dbAcess.addParam("@CodRefer", CodRefer);
            dbAcess.addParam("@Tipo", Tipo);
            dbAcess.addParam("@Lote", Lote);
            dbAcess.addParam("@CodEstabel", CodEstabel);
            dbAcess.addParam("@CodLocaliz", CodLocaliz);
            dbAcess.addParam("@CodDepos", CodDepos);
            dbAcess.addParam("@CodEmitente", CodEmitente);
            dbAcess.addParam("@Sequencia", Sequencia);
            dbAcess.addParam("@TipoSalTerc", TipoSalTerc);
            dbAcess.addParam("@NrOrdProd", NrOrdProd);
            dbAcess.addParam("@TipoValor", TipoValor);
            dbAcess.addParam("@Valor", Valor);
            dbAcess.addParam("@Quantidade", Quantidade);
            dbAcess.addParam("@QtdIni", QtdIni);
            dbAcess.addParam("@DtRetorno", DtRetorno);

            dbAcess.execQueryUpdate(Sql, Banco);

            // Only the first database error is kept, prefixed with the method name.
            if(dbAcess.Erros.Count>0){
                Erros.Add("SaldoTerc.Incluir: " + dbAcess.Erros[0].ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Updates the twelve non-key columns. The seven key columns appear only in WHERE, so a
        /// row's key cannot change here. Validar("mod") fails unless DsSaldoTerc holds a row from
        /// an earlier successful Localizar.
        /// </summary>
        public bool Modificar(String Banco){
            Erros.Clear();

            if(!Validar("mod",Banco)) return false;

            Sql = "UPDATE ldp_saldo_terc SET Tipo=@Tipo,Lote=@Lote,CodEstabel=@CodEstabel,CodLocaliz=@CodLocaliz, " +
                          "CodDepos=@CodDepos,TipoSalTerc=@TipoSalTerc,NrOrdProd=@NrOrdProd, " +
                          "TipoValor=@TipoValor,Valor=@Valor,Quantidade=@Quantidade, " +
                          "QtdIni=@QtdIni,DtRetorno=@DtRetorno "+
                   "WHERE SerieDocto=@SerieDocto AND NroDocto=@NroDocto AND CodEmitente=@CodEmitente"+
                   "   AND NatOperacao=@NatOperacao AND ItCodigo=@ItCodigo AND CodRefer=@CodRefer"+
                   "   AND Sequencia=@Sequencia ";

            // Key parameters are bound along with the updated ones, because the WHERE clause needs
            // all seven.
            dbAcess.addParam("@SerieDocto", SerieDocto);
            dbAcess.addParam("@NroDocto", NroDocto);
            dbAcess.addParam("@NatOperacao", NatOperacao);
            dbAcess.addParam("@ItCodigo", ItCodigo);
            dbAcess.addParam("@CodRefer", CodRefer);
            dbAcess.addParam("@Tipo", Tipo);
            dbAcess.addParam("@Lote", Lote);
            dbAcess.addParam("@CodEstabel", CodEstabel);
            dbAcess.addParam("@CodLocaliz", CodLocaliz);
            dbAcess.addParam("@CodDepos", CodDepos);
            dbAcess.addParam("@CodEmitente", CodEmitente);
            dbAcess.addParam("@Sequencia", Sequencia);
            dbAcess.addParam("@TipoSalTerc", TipoSalTerc);
            dbAcess.addParam("@NrOrdProd", NrOrdProd);
            dbAcess.addParam("@TipoValor", TipoValor);
            dbAcess.addParam("@Valor", Valor);
            dbAcess.addParam("@Quantidade", Quantidade);
            dbAcess.addParam("@QtdIni", QtdIni);
            dbAcess.addParam("@DtRetorno", DtRetorno);

            dbAcess.execQueryUpdate(Sql, Banco);

            if(dbAcess.Erros.Count>0){
                Erros.Add("SaldoTerc.Modificar: " + dbAcess.Erros[0].ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Deletes the row matching all seven key parts. Validar("del") matches neither branch and
        /// returns true, so no existence check precedes the delete.
        /// </summary>
        public bool Excluir(String Banco){
            Erros.Clear();

            if(!Validar("del",Banco)) return false;

            Sql =" DELETE FROM ldp_saldo_terc"+
                               "    WHERE SerieDocto=@SerieDocto AND NroDocto=@NroDocto AND CodEmitente=@CodEmitente"+
                               "    AND NatOperacao=@NatOperacao AND ItCodigo=@ItCodigo AND CodRefer=@CodRefer"+
                               "    AND Sequencia=@Sequencia ";

            // Only the seven key values are bound, matching the placeholders in the DELETE.
            dbAcess.addParam("@SerieDocto", SerieDocto);
            dbAcess.addParam("@NroDocto", NroDocto);
            dbAcess.addParam("@NatOperacao", NatOperacao);
            dbAcess.addParam("@ItCodigo", ItCodigo);
            dbAcess.addParam("@CodRefer", CodRefer);
            dbAcess.addParam("@CodEmitente", CodEmitente);
            dbAcess.addParam("@Sequencia", Sequencia);

            dbAcess.execQueryUpdate(Sql,Banco);

            if(dbAcess.Erros.Count>0){
                Erros.Add("SaldoTerc.Excluir: " + dbAcess.Erros[0].ToString());
                return false;
            }

            return true;
        }
        /// <summary>
        /// Doubles single quotes and maps null to an empty string, so each string key part can sit
        /// inside a quoted literal; for example, A'1 becomes A''1.
        /// </summary>
        private static String TrataAspas(String valor){
            return valor == null ? "" : valor.Replace("'", "''");
        }
        /// <summary>
        /// "mod" checks the cached DsSaldoTerc, "add" queries for the full key, and any other
        /// status passes unchecked.
        /// </summary>
        private bool Validar(String Status, String Banco){
            Erros.Clear();
            DataSet ds;

            if(Status == "mod"){
                if(DsSaldoTerc.Tables.Count==0) {
                    Erros.Add("SaldoTerc.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                    return false;
                }
                if(DsSaldoTerc.Tables[0].Rows.Count==0) {
                    Erros.Add("SaldoTerc.Validar: SaldoTerc nao encontrado");
                    return false;
                }
            }

            if(Status == "add"){
                ds = new DataSet();

                // String key parts are quoted after TrataAspas, while the integers are appended
                // bare; for example, CodEmitente 123 and Sequencia 7 produce CodEmitente=123 and
                // Sequencia=7 in the text.
                Sql = "SELECT SerieDocto FROM ldp_saldo_terc"+
                                          "    WHERE SerieDocto='"+TrataAspas(SerieDocto)+"'"+
                                          "    AND NroDocto='"+TrataAspas(NroDocto)+"'"+
                                          "    AND CodEmitente="+CodEmitente.ToString()+
                                          "    AND NatOperacao='"+TrataAspas(NatOperacao)+"'"+
                                          "    AND ItCodigo='"+TrataAspas(ItCodigo)+"'"+
                                          "    AND CodRefer='"+TrataAspas(CodRefer)+"'"+
                                          "    AND Sequencia="+Sequencia.ToString()+" ";

                // On a database error every dbAcess message is copied, without a method prefix.
                ds = dbAcess.execSql(Sql, Banco);
                if (dbAcess.Erros.Count > 0) {
                    Erros.AddRange(dbAcess.Erros);
                    return false;
                }

                // Any returned row means the full key already exists.
                if(ds.Tables[0].Rows.Count>0){
                    Erros.Add("SaldoTerc.Validar: SaldoTerc ja cadastrado");
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Reads the row for the current seven key values and, through CarregaAtributos, overwrites
        /// every property with it. It returns false on a database error or when no row matches, and
        /// the second case leaves a "Nenhum registro" message in Erro.
        /// </summary>
        public bool Localizar(String Banco){
            // Empties the rows of the previous result before the object is replaced by the new
            // query's result.
            DsSaldoTerc.Clear();
            Erros.Clear();

            Sql = "SELECT * FROM ldp_saldo_terc"+
                               "    WHERE SerieDocto='"+TrataAspas(SerieDocto)+"'"+
                               "    AND NroDocto='"+TrataAspas(NroDocto)+"'"+
                               "    AND CodEmitente="+CodEmitente.ToString()+
                               "    AND NatOperacao='"+TrataAspas(NatOperacao)+"'"+
                               "    AND ItCodigo='"+TrataAspas(ItCodigo)+"'"+
                               "    AND CodRefer='"+TrataAspas(CodRefer)+"'"+
                               "    AND Sequencia="+Sequencia.ToString()+" ";

            DsSaldoTerc = dbAcess.execSql(Sql, Banco);

            if(dbAcess.Erros.Count > 0){
                Erros.Add("SaldoTerc.Localizar: " + dbAcess.Erros[0].ToString());
                return false;
            }

            if(!CarregaAtributos()) return false;

            return true;
        }
        /// <summary>
        /// Applies one import row: drDados["Dados"] is the fixed-width record, and
        /// drDados["Operacao"] chooses delete versus insert-or-update.
        /// </summary>
        public bool IncluiDados(DataRow drDados,String Banco){
            Boolean blnRetorno, blnLocaliz = false;
          
            // SerieDocto 0-4, NroDocto 5-11, CodEmitente 12-17, NatOperacao 18-23, ItCodigo 24-29,
            // CodRefer 30-37, Sequencia 38-41. A record shorter than 42 characters is reported in
            // Erro.
            try
            {
                this.SerieDocto = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(0, 5));
                this.NroDocto = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(5, 7));
                this.CodEmitente = Funcoes.getInt(drDados["Dados"].ToString().Substring(12, 6));
                this.NatOperacao = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(18, 6));
                this.ItCodigo = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(24, 6));
                this.CodRefer = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(30, 8));
                this.Sequencia = Funcoes.getInt(drDados["Dados"].ToString().Substring(38, 4));
            }
            catch(Exception exc)
            {
                this.Erro.Clear();
                this.Erro.Add("SaldoTerc.IncluiDados: " + exc.Message.ToString());
                return false;
            }

            // "D" deletes using only the key just parsed; the rest of the record is not read.
            if (drDados["Operacao"].ToString() == "D"){
                if(!Excluir(Banco)) return false;
            }else{
                // Localizar runs before the non-key fields are parsed, because on success it
                // overwrites every property with stored values; parsing afterwards lets the
                // record's values replace them. A false result only means the key is new.
                if(Localizar(Banco)){
                    blnLocaliz = true;
                }
                try{
                    // Layout after the key: Tipo 42, Lote 43-52, CodEstabel 53-55, CodLocaliz
                    // 56-65, CodDepos 66-68, TipoSalTerc 69-70, NrOrdProd 71-76, TipoValor 77-78,
                    // Valor 79-88, Quantidade 89-98, QtdIni 99-108 and DtRetorno 109-118. A
                    // non-delete record therefore needs at least 119 characters, or Substring
                    // throws into the catch below.
                    this.Tipo = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(42, 1));
                    this.Lote = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(43, 10));
                    this.CodEstabel = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(53, 3));
                    this.CodLocaliz = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(56, 10));
                    this.CodDepos = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(66, 3));
                    this.TipoSalTerc = Funcoes.getInt(drDados["Dados"].ToString().Substring(69, 2));
                    this.NrOrdProd = Funcoes.getInt(drDados["Dados"].ToString().Substring(71, 6));
                    this.TipoValor = Funcoes.getInt(drDados["Dados"].ToString().Substring(77, 2));
                    // The three ten-character amounts go through getDec and the final ten
                    // characters through convData; any exception they throw ends in the same catch
                    // and returns false.
                    this.Valor = Funcoes.getDec(drDados["Dados"].ToString().Substring(79, 10));
                    this.Quantidade = Funcoes.getDec(drDados["Dados"].ToString().Substring(89, 10));
                    this.QtdIni = Funcoes.getDec(drDados["Dados"].ToString().Substring(99, 10));
                    this.DtRetorno = Funcoes.convData(drDados["Dados"].ToString().Substring(109, 10));
                }catch(Exception exc){
                    this.Erro.Add("SaldoTerc.IncluiDados: " + exc.Message.ToString());
                    return false;
                }

                // A found key goes to Modificar, which passes Validar because Localizar has just
                // filled DsSaldoTerc; otherwise Incluir inserts.
                if(!blnLocaliz)
                    blnRetorno = Incluir(Banco);
                else 
                    blnRetorno = Modificar(Banco);

                if(!blnRetorno)
                    return false;
            }
            return true;
        }

        #region CarregaAtributos
        /// <summary>
        /// Copies only the first row of DsSaldoTerc into all nineteen properties, reading integers
        /// through getInt, amounts through getDec and the date through convData. Both empty checks
        /// give the same message, and any conversion exception returns false with its message in
        /// Erros.
        /// </summary>
        private bool CarregaAtributos(){
             if(DsSaldoTerc.Tables.Count==0){
                 Erros.Add("SaldoTerc.CarregaAtributos: Nenhum registro foi encontrado");
                 return false;
             }

            if(DsSaldoTerc.Tables[0].Rows.Count==0){
                Erros.Add("SaldoTerc.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }

            try{
                 this.SerieDocto = Funcoes.getString(DsSaldoTerc.Tables[0].Rows[0]["SerieDocto"]);
                 this.NroDocto = Funcoes.getString(DsSaldoTerc.Tables[0].Rows[0]["NroDocto"]);
                 this.NatOperacao = Funcoes.getString(DsSaldoTerc.Tables[0].Rows[0]["NatOperacao"]);
                 this.ItCodigo = Funcoes.getString(DsSaldoTerc.Tables[0].Rows[0]["ItCodigo"]);
                 this.CodRefer = Funcoes.getString(DsSaldoTerc.Tables[0].Rows[0]["CodRefer"]);
                 this.Tipo = Funcoes.getString(DsSaldoTerc.Tables[0].Rows[0]["Tipo"]);
                 this.Lote = Funcoes.getString(DsSaldoTerc.Tables[0].Rows[0]["Lote"]);
                 this.CodEstabel = Funcoes.getString(DsSaldoTerc.Tables[0].Rows[0]["CodEstabel"]);
                 this.CodLocaliz = Funcoes.getString(DsSaldoTerc.Tables[0].Rows[0]["CodLocaliz"]);
                 this.CodDepos = Funcoes.getString(DsSaldoTerc.Tables[0].Rows[0]["CodDepos"]);
                 this.CodEmitente = Funcoes.getInt(DsSaldoTerc.Tables[0].Rows[0]["CodEmitente"]);
                 this.Sequencia = Funcoes.getInt(DsSaldoTerc.Tables[0].Rows[0]["Sequencia"]);
                 this.TipoSalTerc = Funcoes.getInt(DsSaldoTerc.Tables[0].Rows[0]["TipoSalTerc"]);
                 this.NrOrdProd = Funcoes.getInt(DsSaldoTerc.Tables[0].Rows[0]["NrOrdProd"]);
                 this.TipoValor = Funcoes.getInt(DsSaldoTerc.Tables[0].Rows[0]["TipoValor"]);
                 this.Valor = Funcoes.getDec(DsSaldoTerc.Tables[0].Rows[0]["Valor"]);
                 this.Quantidade = Funcoes.getDec(DsSaldoTerc.Tables[0].Rows[0]["Quantidade"]);
                 this.QtdIni = Funcoes.getDec(DsSaldoTerc.Tables[0].Rows[0]["QtdIni"]);
                 this.DtRetorno = Funcoes.convData(DsSaldoTerc.Tables[0].Rows[0]["DtRetorno"]);

            }catch(Exception exc){
               Erros.Add("SaldoTerc.CarregaAtributos: " + exc.Message);
               return false;
            }
            return true;
         }
        #endregion
    }
}
