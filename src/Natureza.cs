/*
 * Keeps one row of ldp_Natureza, keyed by NatOperacao, in the instance's properties and moves it
 * to and from the database named by the Banco argument. Localizar reads the row into DsNatureza,
 * and CarregaAtributos copies its columns into the properties. Incluir, Modificar and Excluir
 * first check the row with Validar, then write the properties back with parameterized statements.
 * IncluiDados drives all of this from a fixed-width import record: it deletes on operation "D",
 * and otherwise updates or inserts depending on whether Localizar finds the key. Public methods
 * report failure by returning false (Pesquisa returns null) and leave their messages in Erro.
 */
using System;
using System.Data;
using System.Collections;

using dba;
using Util;

namespace Tabelas{
    public class Natureza{
        /// <summary>
        /// Text of the statement being run; each method overwrites it before calling dbAcess, so it
        /// carries nothing from one call to the next.
        /// </summary>
        private String Sql = "";

        /// <summary>
        /// Used by every operation of the instance. After each call its Erros list is checked, and
        /// most methods copy only its first entry into Erros.
        /// </summary>
        private DbAcesso dbAcess = new DbAcesso();
        /// <summary>
        /// Holds the result of the last Localizar or Pesquisa. Validar("mod") reads it, so
        /// Modificar can proceed only after one of those calls has loaded a table with at least one
        /// row.
        /// </summary>
        private DataSet DsNatureza = new DataSet();
        /// <summary>
        /// Cleared at the start of each public operation, so after a call it holds only that call's
        /// messages.
        /// </summary>
        private ArrayList Erros = new ArrayList();
        private Funcoes Funcoes = new Funcoes();
        /// <summary>
        /// Strings start empty and the integer codes below start at zero, so Incluir writes these
        /// defaults for any property the caller never set.
        /// </summary>
        private String _NatOperacao    = "";
        private String _Denominacao    = "";
        private String _EmiteDuplic    = "";
        private String _BaixaEstoq     = "";
        private String _Transf         = "";
        private String _CodEsp         = "";
        private int _Tipo              = 0;
        private int _CdTribIpi         = 0;
        private int _CdTribIss         = 0;
        private int _CdTribIcm         = 0;

        #region Property
        
        public int  CdTribIcm
        {
            set{ _CdTribIcm = value; }
            get {return _CdTribIcm;  }
        }
        
        public int  CdTribIss
        {
            set{ _CdTribIss = value; }
            get {return _CdTribIss;  }
        }
        
        public int  CdTribIpi
        {
            set{ _CdTribIpi = value; }
            get {return _CdTribIpi;  }
        }
        
        public int  Tipo
        {
            set{ _Tipo = value; }
            get {return _Tipo;  }
        }
        
        public String EmiteDuplic
        {
            set{ _EmiteDuplic = value; }
            get {return _EmiteDuplic;  }
        }
        
        public String BaixaEstoq
        {
            set{ _BaixaEstoq = value; }
            get {return _BaixaEstoq;  }
        }
        
        public String NatOperacao
        {
            set{ _NatOperacao = value; }
            get {return _NatOperacao;  }
        }
        
        public String Denominacao
        {
            set{ _Denominacao = value; }
            get {return _Denominacao;  }
        }
        
        public String Transf
        {
            set{ _Transf = value; }
            get {return _Transf;  }
        }
        /// <summary>
        /// The setter replaces the list itself, so messages added afterwards go into the caller's
        /// list object.
        /// </summary>
        public ArrayList Erro
        {
            set { Erros = value; }
            get { return Erros; }
        }
        
        public String CodEsp
        {
            set{ _CodEsp = value; }
            get {return _CodEsp;  }
        }
        #endregion

        /// <summary>
        /// Inserts the properties as a new row. Validar("add") first queries for the same
        /// NatOperacao, so a duplicate key fails with "ja cadastrado" before any insert is
        /// attempted.
        /// </summary>
        public bool Incluir(String Banco){
            Erros.Clear();

            if(!Validar("add",Banco)) return false;

            Sql = "INSERT INTO ldp_Natureza (NatOperacao,Denominacao,EmiteDuplic,BaixaEstoq,Tipo,Transf,CodEsp,CdTribIpi,CdTribIss,CdTribIcm) " +
                     "VALUES " +
                           "(@NatOperacao,@Denominacao,@EmiteDuplic,@BaixaEstoq,@Tipo,@Transf,@CodEsp,@CdTribIpi,@CdTribIss,@CdTribIcm) ";

            // Each name matches a placeholder in Sql, so the values travel as parameters and are
            // not pasted into the statement text.
            dbAcess.addParam("@NatOperacao", NatOperacao);
            dbAcess.addParam("@Denominacao", Denominacao);
            dbAcess.addParam("@EmiteDuplic", EmiteDuplic);
            dbAcess.addParam("@BaixaEstoq", BaixaEstoq);
            dbAcess.addParam("@Tipo", Tipo);
            dbAcess.addParam("@Transf", Transf);
            dbAcess.addParam("@CodEsp", CodEsp);
            dbAcess.addParam("@CdTribIpi", CdTribIpi);
            dbAcess.addParam("@CdTribIss", CdTribIss);
            dbAcess.addParam("@CdTribIcm", CdTribIcm);

            dbAcess.execQueryUpdate(Sql, Banco);

            // Only the first database error is kept, prefixed with the method name.
            if(dbAcess.Erros.Count>0){
                Erros.Add("Natureza.Incluir: " + dbAcess.Erros[0].ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Updates every column except NatOperacao, which appears only in the WHERE clause, so this
        /// method cannot change a row's key. Validar("mod") fails unless DsNatureza already holds a
        /// row.
        /// </summary>
        public bool Modificar(String Banco){
            Erros.Clear();

            if(!Validar("mod",Banco)) return false;

            Sql = "UPDATE ldp_Natureza SET Denominacao=@Denominacao,EmiteDuplic=@EmiteDuplic,BaixaEstoq=@BaixaEstoq,Tipo=@Tipo,Transf=@Transf,CodEsp=@CodEsp,CdTribIpi=@CdTribIpi,CdTribIss=@CdTribIss,CdTribIcm=@CdTribIcm "+
                   "WHERE NatOperacao=@NatOperacao ";

            dbAcess.addParam("@NatOperacao", NatOperacao);
            dbAcess.addParam("@Denominacao", Denominacao);
            dbAcess.addParam("@EmiteDuplic", EmiteDuplic);
            dbAcess.addParam("@BaixaEstoq", BaixaEstoq);
            dbAcess.addParam("@Tipo", Tipo);
            dbAcess.addParam("@Transf", Transf);
            dbAcess.addParam("@CodEsp", CodEsp);
            dbAcess.addParam("@CdTribIpi", CdTribIpi);
            dbAcess.addParam("@CdTribIss", CdTribIss);
            dbAcess.addParam("@CdTribIcm", CdTribIcm);

            dbAcess.execQueryUpdate(Sql, Banco);

            if(dbAcess.Erros.Count>0){
                Erros.Add("Natureza.Modificar: " + dbAcess.Erros[0].ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Deletes by NatOperacao alone. Validar("del") matches neither of its branches and returns
        /// true, so the result depends only on errors reported by dbAcess.
        /// </summary>
        public bool Excluir(String Banco){
            Erros.Clear();

            if(!Validar("del",Banco)) return false;

            Sql =" DELETE FROM ldp_Natureza "+
                               "    WHERE " +
                               " NatOperacao=@NatOperacao";

            dbAcess.addParam("@NatOperacao", NatOperacao);

            dbAcess.execQueryUpdate(Sql,Banco);

            if(dbAcess.Erros.Count>0){
                Erros.Add("Natureza.Excluir: " + dbAcess.Erros[0].ToString());
                return false;
            }

            return true;
        }
        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, and turns
        /// null into an empty string; for example, O'B becomes O''B.
        /// </summary>
        private static String TrataAspas(String valor){
            return valor == null ? "" : valor.Replace("'", "''");
        }
        /// <summary>
        /// Status "mod" checks the cached DsNatureza, "add" queries the table for the key, and any
        /// other status passes unchecked.
        /// </summary>
        private bool Validar(String Status, String Banco){
            Erros.Clear();
            DataSet ds;

            if(Status == "mod"){
                if(DsNatureza.Tables.Count==0) {
                    Erros.Add("Natureza.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                    return false;
                }
                if(DsNatureza.Tables[0].Rows.Count==0) {
                    Erros.Add("Natureza.Validar: Natureza nao encontrado");
                    return false;
                }
            }

            if(Status == "add"){
                ds = new DataSet();

                Sql = "SELECT NatOperacao FROM ldp_Natureza"+
                               "    WHERE NatOperacao='"+TrataAspas(NatOperacao)+"' ";

                // Unlike the other failure paths, this one copies every dbAcess error, without a
                // method prefix.
                ds = dbAcess.execSql(Sql, Banco);
                if (dbAcess.Erros.Count > 0) {
                    Erros.AddRange(dbAcess.Erros);
                    return false;
                }

                // Any row returned means the key is already stored.
                if(ds.Tables[0].Rows.Count>0){
                    Erros.Add("Natureza.Validar: Natureza ja cadastrado");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Looks up the code passed in, not the NatOperacao property, and returns the DataSet
        /// without loading the properties; on a database error it returns null. Because the result
        /// is stored in DsNatureza, a later Modificar accepts it as the located row.
        /// </summary>
        public DataSet Pesquisa(String codNatureza,String Banco){
            Erros.Clear();

            Sql = "SELECT * FROM ldp_Natureza"+
                               "    WHERE NatOperacao='"+TrataAspas(codNatureza)+"' ";

            DsNatureza = dbAcess.execSql(Sql, Banco);

            if(dbAcess.Erros.Count>0){
                Erros.Add("Natureza.Pesquisar: " + dbAcess.Erros[0].ToString());
                return null;
            }
            return DsNatureza;

        }
        /// <summary>
        /// Reads the row whose key is the current NatOperacao, and CarregaAtributos overwrites
        /// every property with its columns. It returns false both on a database error and when no
        /// row exists; the second case leaves "Nenhum registro foi encontrado" in Erro.
        /// </summary>
        public bool Localizar(String Banco){
            DsNatureza = new DataSet();
            Erros.Clear();

            Sql = "SELECT * FROM ldp_Natureza"+
                               "    WHERE NatOperacao='"+TrataAspas(NatOperacao)+"' ";

            DsNatureza = dbAcess.execSql(Sql, Banco);

            if(dbAcess.Erros.Count > 0){
                Erros.Add("Natureza.Localizar: " + dbAcess.Erros[0].ToString());
                return false;
            }

            if(!CarregaAtributos()) return false;


            return true;
        }
        /// <summary>
        /// Applies one import row: drDados["Dados"] is the fixed-width record and
        /// drDados["Operacao"] chooses the action.
        /// </summary>
        public bool IncluiDados(DataRow drDados,String Banco){
            Boolean blnRetorno, blnLocaliz = false;
          
            // A record shorter than 6 characters is reported in Erro.
            try
            {
                this.NatOperacao = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(0, 6));
            }
            catch(Exception exc)
            {
                this.Erro.Clear();
                this.Erro.Add("Natureza.IncluiDados: " + exc.Message.ToString());
                return false;
            }

            // "D" deletes by the key just parsed; any other value is treated as insert-or-update.
            if (drDados["Operacao"].ToString() == "D"){
                if(!Excluir(Banco)) return false;
            }else{
                // Localizar must run before the remaining fields are parsed, because on success it
                // overwrites every property with the stored values; parsing afterwards lets the
                // record's values win. A false result here only means the key is new.
                if(Localizar(Banco)){
                    blnLocaliz = true;
                }
                try{
                    // Layout after the key: Denominacao 6-40, EmiteDuplic 41, BaixaEstoq 42, Tipo
                    // 43, Transf 44, CodEsp 45-46, CdTribIpi 47-48, CdTribIss 49-50 and CdTribIcm
                    // 51-52. A non-delete record therefore needs at least 53 characters, or
                    // Substring throws into the catch below.
                    this.Denominacao = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(6, 35));
                    this.EmiteDuplic = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(41, 1));
                    this.BaixaEstoq = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(42, 1));
                    this.Tipo = Funcoes.getInt(drDados["Dados"].ToString().Substring(43, 1));
                    this.Transf = Funcoes.getString(drDados["Dados"].ToString().Substring(44, 1));
                    this.CodEsp = Funcoes.getString(drDados["Dados"].ToString().Substring(45, 2));
                    this.CdTribIpi = Funcoes.getInt(drDados["Dados"].ToString().Substring(47, 2));
                    this.CdTribIss = Funcoes.getInt(drDados["Dados"].ToString().Substring(49, 2));
                    this.CdTribIcm = Funcoes.getInt(drDados["Dados"].ToString().Substring(51, 2));
                }catch(Exception exc){
                    this.Erro.Add("Natureza.IncluiDados: " + exc.Message.ToString());
                    return false;
                }

                // A found row goes to Modificar, which passes Validar because Localizar has just
                // filled DsNatureza; a new key goes to Incluir.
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
        /// Copies the first row of DsNatureza into the properties and ignores any further rows;
        /// both empty checks report the same message.
        /// </summary>
        private bool CarregaAtributos(){
             if(DsNatureza.Tables.Count==0){
                 Erros.Add("Natureza.CarregaAtributos: Nenhum registro foi encontrado");
                 return false;
             }

            if(DsNatureza.Tables[0].Rows.Count==0){
                Erros.Add("Natureza.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }

            try{
                 this.NatOperacao = Funcoes.getString(DsNatureza.Tables[0].Rows[0]["NatOperacao"]);
                 this.Denominacao = Funcoes.getString(DsNatureza.Tables[0].Rows[0]["Denominacao"]);
                 this.EmiteDuplic = Funcoes.getString(DsNatureza.Tables[0].Rows[0]["EmiteDuplic"]);
                 this.BaixaEstoq = Funcoes.getString(DsNatureza.Tables[0].Rows[0]["BaixaEstoq"]);
                 this.Tipo = Funcoes.getInt(DsNatureza.Tables[0].Rows[0]["Tipo"]);
                 this.Transf = Funcoes.getString(DsNatureza.Tables[0].Rows[0]["Transf"]);
                 this.CodEsp = Funcoes.getString(DsNatureza.Tables[0].Rows[0]["CodEsp"]);
                 this.CdTribIpi = Funcoes.getInt(DsNatureza.Tables[0].Rows[0]["CdTribIpi"]);
                 this.CdTribIss = Funcoes.getInt(DsNatureza.Tables[0].Rows[0]["CdTribIss"]);
                 this.CdTribIcm = Funcoes.getInt(DsNatureza.Tables[0].Rows[0]["CdTribIcm"]);

            }catch(Exception exc){
               Erros.Add("Natureza.CarregaAtributos: " + exc.Message);
               return false;
            }
            return true;
         }
        #endregion
    }
}
