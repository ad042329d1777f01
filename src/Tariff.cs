/*
 * Holds one purchasable tariff. Its identity, price, granted amounts and store product ID are
 * fixed by the constructor and read through getters, with setters for the display name, store
 * package and bonus money.
 */
namespace solrezo
{
    public class Tariff
    {
        private int _id;
        private int _type;
        private double _money;
        private int _gameMoney;
        private string _name;
        private string _storePackage;
        private int _plusMoney;
        private string _smsMsg;
        private string _productID;
        /// <summary>
        /// Public and empty until a caller sets it, and no method here assigns it.
        /// </summary>
        public string realPrice = "";
        string productPrefix = "";
        int _diamond;
        int _stamina;

        /// <summary>
        /// Argument order is id, name, money, gameMoney, diamond, stamina, type, productID.
        /// Positional callers must follow it, since diamond, stamina and type are all ints and a
        /// swap would still compile.
        /// </summary>
        public Tariff(int id, string name, double money, int gameMoney, int diamond ,int stamima ,int type, string productID)
        {
            this._name = name;
            this._id = id;
            this._money = money;
            this._gameMoney = gameMoney;
            this._type = type;
            this._productID = productID;
            this._diamond = diamond;
            this._stamina = stamima;
        }

        public string getProducId()
        {
            return _productID;
        }
        public string getName()
        {
            return _name;
        }
        public void setName(string iapPrice)
        {
            _name = iapPrice;
        }
        public int getId()
        {
            return _id;
        }

        public int getType()
        {
            return _type;
        }

        public double getMoney()
        {
            return _money;
        }

        public int getGameMoney()
        {
            return _gameMoney;
        }

        public int getDiamond()
        {
            return _diamond;
        }

        public int getstamina()
        {
            return _stamina;
        }

        /// <summary>
        /// productPrefix is empty, so the stored package equals the argument.
        /// </summary>
        public void setStorePackage(string package)
        {
            this._storePackage = productPrefix + package;
        }

        public string getStorePackage()
        {
            return _productID;
        }

        /// <summary>
        /// Plus money starts at 0 and changes only through this setter.
        /// </summary>
        public void setPlusMoney(int plusMoney)
        {
            this._plusMoney = plusMoney;
        }

        public int getPlusMoney()
        {
            return _plusMoney;
        }

        public string GetSmsMag()
        {
            return _smsMsg;
        }

    }
}
